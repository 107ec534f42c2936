/*
 * Picks the first-adventure button layout, then reveals it. After the intro dialog has cleared
 * ChallengeScript_FirstAdventureBattle.Enabled, it forces the layout that dialog leaves behind:
 * Defend moved onto Attack's spot and hidden, with Attack, Spells, Items and the arrow shown.
 */
using UnityEngine;

public class ChallengeScript_FirstAdventureGUIDisplay : ChallengeScriptGUIDisplay
{
    public override void ChallengeStarted(bool isRestart)
    {
        GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager.HideAllButtons();
        // The new flag values are written into the fields, so they remain on this component for
        // later starts. While the intro is still pending, the Inspector settings are used
        // unchanged.
        if (!ChallengeScript_FirstAdventureBattle.Enabled)
        {
            MoveDefendToAttack = true;
            DisplaySpells = DisplayAttack = DisplayItems = DisplayArrow = true;
            DisplayDefend = false;
        }
        // This calls the class's own Reveal, because the base class's Reveal is private.
        if (Delay > 0)
            LAHelpers.ExecuteIn(Delay, Reveal);
        else Reveal();
    }

    /// <summary>
    /// Its steps match the base class's Reveal. In the forced layout DisplayAttack is true, so this
    /// path pops in ArrowLeft.
    /// </summary>
    void Reveal()
    {
        IpadChallengeGUIButtonManager _bt = GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager;
        if (ShowNateHealth)
        {
            Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
        }
        if (ShowTlobHealth)
        {
            Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(1, GetChallenge<CombatChallenge>().GetEntity("Tlob"));
        }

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
