/*
 * Generic start and finish handling for challenges, with inspector flags that decide whether it
 * locks comic movement, toggles challenge input and disables the menu. ChallengeStarted applies
 * these flags and enables the challenge camera. ChallengeFinished undoes the input and menu
 * changes. On a loss it fades in the game-over overlay, which leads to a restart button that
 * restarts the challenge at once with isRestart true. After experience is granted,
 * PostFinishScreen unlocks movement and fades in the win or flee overlay, which turns the
 * challenge camera off when it finishes.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class DefaultChallengeScript : ChallengeScript
{
    public GameObject WinOverlay;
    public GameObject GameOverOverlay;
    public GameObject FleeOverlay;
    /// <summary>
    /// Stored so PostFinishScreen, called later by GiveExperience, can branch on the outcome.
    /// </summary>
    private ChallengeOutcome outcome;
    public bool LockComicMovement = true;
    public bool EnableDisableChallengeInput = true;
    public bool DisableMenu = true;

    public override void ChallengeFinished(ChallengeOutcome outcome)
    {
        this.outcome = outcome;
        base.ChallengeFinished(outcome);
        
        if(EnableDisableChallengeInput)
        {
            Challenge.InputEnabled = false;
        }
        
        //enable menu
        if (DisableMenu)
        {
            MenuAnimationControl.Instance.CanBeOpened = true;
        }

        if (outcome == ChallengeOutcome.PLAYER_LOSS)
        {
            if (GameOverOverlay != null)
            {
                // Without a GameOverOverlay, no restart button is offered after a loss.
                GameOverOverlay.FadeIn(HandlePlayerLoss);
            }
  
            UnityEngine.Debug.Log("PLAYER LOSS!!!!!");
            return;
        }

        // Only a win or a flee reaches here. Used items are removed, the fighters' stats saved and
        // XP granted before the outcome screen, so level-ups are not overwritten by the save.
        PlayerInventory.Instance.RemoveUsedEquippedItems();
        GetChallenge<CombatChallenge>().SaveCharacterStats();
        ChallengeSuccessHandler.Instance.GiveExperience(Challenge.ExperienceReward, PostFinishScreen);
    }
    
    private void PostFinishScreen()
    {
        switch (outcome)
        {
            case ChallengeOutcome.PLAYER_WIN:
                if (LockComicMovement)
                {
                    NewComicInputHandler.Instance.UnlockMovement();
                }
      
                if (WinOverlay != null)
                {
                    WinOverlay.FadeIn(() =>
                    {
                        Challenge.SetCameraEnabled(false);
                    });
                }   
                break;
            case ChallengeOutcome.PLAYER_FLEE:
                if (LockComicMovement)
                {
                    NewComicInputHandler.Instance.UnlockMovement();
                }
                
                if (FleeOverlay != null)
                {
                    FleeOverlay.FadeIn(() =>
                    {
                        Challenge.SetCameraEnabled(false);
                    });
                }
                else
                {
                    // Falls back to the win overlay when no FleeOverlay is set.
                    WinOverlay.FadeIn(() =>
                    {
                        Challenge.SetCameraEnabled(false);
                    });
                }
                
                UnityEngine.Debug.Log("PLAYER FLEE");
                break;
            default:
                // PLAYER_LOSS returns early in ChallengeFinished, so any value other than a win or
                // flee throws here.
                throw new ArgumentOutOfRangeException("outcome");
        }
    }

    private void HandlePlayerLoss()
    {
        ComicCamera.Instance.DisplayRestartButton(HandleRestart);
    }

  

    private void HandleRestart()
    {
        UnityEngine.Debug.Log("Restart!");
        ComicCamera.Instance.HideRestartButton();
        // A restart is instant and sets isRestart, so ChallengeStarted does not lock movement
        // again. The loss path never unlocked it.
        Challenge.StartChallenge(true, null, true);
        GameOverOverlay.FadeOut();
    }

    public override void ChallengeStarted(bool isRestart)
    {
        base.ChallengeStarted(isRestart);

        if (LockComicMovement && !isRestart)
        {
            NewComicInputHandler.Instance.LockMovement();
        }
        
        if (EnableDisableChallengeInput)
        {
            Challenge.InputEnabled = true;
        }
        
        //Disable menu
        if (DisableMenu)
        {
            MenuAnimationControl.Instance.CanBeOpened = false;
        }
        
        Challenge.SetCameraEnabled(true);
    }
}
