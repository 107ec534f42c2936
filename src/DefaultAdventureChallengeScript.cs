/*
 * Start and finish handling for challenges launched from an adventure, switching between the
 * challenge camera and the adventure camera. ChallengeStarted locks movement and the menu, can
 * swap the music while remembering the old clip, and shows the challenge camera. ChallengeFinished
 * restores the music, then on a loss shows the game-over overlay and a restart button. For other
 * outcomes it removes used items, saves stats, adds a flat XP bonus and grants the challenge
 * reward. PostFinishScreen then shows the win overlay and returns to the adventure camera.
 */
using UnityEngine;

public class DefaultAdventureChallengeScript : ChallengeScript
{
    public GameObject WinOverlay;
    public GameObject GameOverOverlay;
    /// <summary>
    /// Stored so PostFinishScreen, called later by GiveExperience, knows which outcome to show.
    /// </summary>
    private ChallengeOutcome outcome;
    public string FadeToSong; 
    private string oldSong;

    public override void ChallengeFinished(ChallengeOutcome outcome)
    {
        this.outcome = outcome;
        base.ChallengeFinished(outcome);
        
        // oldSong is set only when FadeToSong was non-empty at start.
        if (!string.IsNullOrEmpty(oldSong))
        {
            SoundManager.Instance.GetManager("MUSIC").FadeToClip(oldSong, SoundManager.MUSIC_VOLUME);
        }
        
        
        // A loss skips XP and item removal. The restart button hides the overlay, gives the menu
        // back and shows the adventure camera again; it does not restart the challenge.
        if (outcome == ChallengeOutcome.PLAYER_LOSS)
        {
            GameOverOverlay.FadeIn(ShowRestartButton);
            return;
        }

        PlayerInventory.Instance.RemoveUsedEquippedItems();
        // Stats are saved before any XP, so level-ups are not overwritten by the save.
        GetChallenge<CombatChallenge>().SaveCharacterStats();
        foreach (var entity in GetChallenge<CombatChallenge>().Entities)
        {
            // Entities with no matching team character get null and are skipped.
            var character = PlayerTeam.Instance.GetCharacter(entity.Name);
            if (character != null)
            {
                // A flat 18 XP is added straight to the character, separately from the
                // ExperienceReward granted below.
                character.CurrentXp += 18;
            }
        }
        ChallengeSuccessHandler.Instance.GiveExperience(Challenge.ExperienceReward, PostFinishScreen);
    }

    private void PostFinishScreen()
    {
        switch (outcome)
        {
            case ChallengeOutcome.PLAYER_WIN:
                MenuAnimationControl.Instance.CanBeOpened = true;
                WinOverlay.FadeIn(() =>
                {
                    Challenge.SetCameraEnabled(false);
                    Challenge.StartedFromAdventure.Camera.gameObject.SetActive(true);
                    WinOverlay.FadeOut();
                });
                break;
            case ChallengeOutcome.PLAYER_LOSS:
                break;
            // A flee shows the same win overlay and camera switch as a win.
            case ChallengeOutcome.PLAYER_FLEE:
                MenuAnimationControl.Instance.CanBeOpened = true;
                WinOverlay.FadeIn(() =>
                {
                    Challenge.SetCameraEnabled(false);  
                    Challenge.StartedFromAdventure.Camera.gameObject.SetActive(true);
                    WinOverlay.FadeOut();
                });
                break;
            default:
                break;
        }
    }

    private void HandlePlayerLoss()
    {
        ComicCamera.Instance.DisplayRestartButton(HandleRestart);
    }

  

    private void HandleRestart()
    {
        Debug.Log("Restart!");
        ComicCamera.Instance.HideRestartButton();
        Challenge.StartChallenge(true, null, true);
        GameOverOverlay.FadeOut();
    }

    public override void ChallengeStarted(bool isRestart)
    {
        base.ChallengeStarted(isRestart);
        
 
        NewComicInputHandler.Instance.LockMovement();
        Challenge.InputEnabled = true;
        //Disable menu
        MenuAnimationControl.Instance.CanBeOpened = false;

        if (FadeToSong != string.Empty)
        {
            // The active clip's name is saved so ChallengeFinished can fade back to it.
            oldSong = SoundManager.Instance.GetManager("MUSIC").ActiveSource.clip.name;
            SoundManager.Instance.GetManager("MUSIC").FadeToClip(FadeToSong, SoundManager.MUSIC_VOLUME);
        }
        
        Challenge.SetCameraEnabled(true);
        // Only one of the two cameras is active at a time. The finish screen and the restart
        // button reverse this.
        Challenge.StartedFromAdventure.Camera.gameObject.SetActive(false);

    }

    private void ShowRestartButton()
    {
        // The challenge camera goes off before the restart button appears. The adventure camera
        // returns only when the button is pressed.
        Challenge.SetCameraEnabled(false);
        ComicCamera.Instance.DisplayRestartButton(() =>
        {
            GameOverOverlay.FadeOut();
            ComicCamera.Instance.HideRestartButton();
            MenuAnimationControl.Instance.CanBeOpened = true;
            Challenge.StartedFromAdventure.Camera.gameObject.SetActive(true);
        });
    }
}
