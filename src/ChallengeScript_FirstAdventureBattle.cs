/*
 * Runs the spell introduction dialog on the first battle. Input stays off until the dialog ends,
 * and Defend is then moved slowly onto Attack's spot.
 */
using UnityEngine;

public class ChallengeScript_FirstAdventureBattle : DefaultAdventureChallengeScript
{
    /// <summary>
    /// Static, so once the dialog clears it, every later start skips the intro, restarts included.
    /// </summary>
    public static bool Enabled = true;
    public override void ChallengeStarted(bool isRestart)
    {
        base.ChallengeStarted(isRestart);
        if (Enabled)
        {
            Challenge.InputEnabled = false;

            LAHelpers.ExecuteIn(2, () =>
            {
                DialogSystem.Instance.StartDialogTree(Dialogs.Igor_SpellIntroduction, () =>
                {
                    this.Challenge.InputEnabled = true;
                    ChallengeScript_FirstAdventureBattle.Enabled = false;
                    IpadChallengeGUIButtonManager _bt = GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager;
                    _bt.MoveButtonSlow(_bt.DefendButton, _bt.AttackButton);
                    // Turns off TutorialScript.UseTutorialAttack once the intro ends.
                    TutorialScript.UseTutorialAttack = false;
                });
            }, null);
        }
    }
}
