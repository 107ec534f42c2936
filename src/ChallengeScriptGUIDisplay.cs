/*
 * Sets up the combat GUI at challenge start. It hides every button, then, directly or after Delay,
 * fills the chosen health bars and pops in the buttons chosen by the Display flags with an elastic
 * ease.
 */
using UnityEngine;

public class ChallengeScriptGUIDisplay : ChallengeScript
{
    public bool DisplayAttack;
    public bool DisplayDefend;
    public bool DisplayItems;
    public bool DisplaySpells;
    public bool DisplayArrow;
    public bool ShowNateHealth;
    public bool ShowTlobHealth;
    public bool MoveDefendToAttack=true;
    public float Delay=1.5f;

    public override void ChallengeStarted(bool isRestart)
    {
        // Buttons are hidden at once, so they stay hidden through the Delay until Reveal pops them
        // in.
        GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager.HideAllButtons();

        // With Delay zero or negative, Reveal runs inside this call rather than through
        // LAHelpers.ExecuteIn.
        if (Delay > 0)
            LAHelpers.ExecuteIn(Delay, Reveal);
        else Reveal();
    }

    /// <summary>
    /// Private, so subclasses cannot call it and must supply their own copy.
    /// </summary>
    void Reveal()
    {
        IpadChallengeGUIButtonManager _bt = GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager;
        if (ShowNateHealth)
        {
            // Health bar slot 0 is bound to the entity named "Nate" and slot 1 to "Tlob".
            Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
        }
        if (ShowTlobHealth)
        {
            Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(1, GetChallenge<CombatChallenge>().GetEntity("Tlob"));
        }

        // The move comes before the pop-ins, so Defend is placed at Attack's spot before any
        // button appears.
        if (MoveDefendToAttack)
        {
            _bt.MoveButton(_bt.DefendButton, _bt.AttackButton);
        }

        if (DisplayAttack)
        {
            _bt.AttackButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
        if (DisplayDefend)
        {
            _bt.DefendButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
        if (DisplayItems)
        {
            _bt.ItemButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
        if (DisplaySpells)
        {
            _bt.SpellButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
        // Only one arrow is shown: the left arrow when Attack is displayed, otherwise the right.
        if (DisplayArrow)
        {
            if (DisplayAttack)
            {
                _bt.ArrowLeft.PopIn(null, iTween.EaseType.easeOutElastic);
            }
            else
            {
                _bt.ArrowRight.PopIn(null, iTween.EaseType.easeOutElastic);
            }
        }
    }
}
