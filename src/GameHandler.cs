/*
 * Scene-wide controller reached through a static Instance, holding the current dialog, the player
 * characters and every trigger found at load. Awake collects the scene's triggers and player
 * characters and switches off triggers flagged as disabled by default. Callers open a dialog
 * through DisplayEventModalDialog; OnGUI then draws it each frame, forwards the button pressed to
 * the dialog and drops it once the dialog reports itself closed. Update adds key shortcuts for the
 * menu and for muting audio.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

// Handles dialogues
public class GameHandler : MonoBehaviour
{
    public static GameHandler Instance;

    public Dialog CurrentDialog;

    public List<PlayerCharacter> PlayerCharacters;

    public static List<string> Inventory = new List<string>();

    /// <summary>
    /// This is the current adventure if any is active
    /// </summary>
    public Adventure ActiveAdventure;

    /// <summary>
    /// This defines our current game state, so we can determine what we are doing.
    /// </summary>
    public GameState GameState = GameState.ADVENTURE;

    public List<TriggerBase> Triggers = new List<TriggerBase>();

	/// <summary>
	/// Starts far in the past so that TapSuccessful reads false until a tap time is recorded.
	/// </summary>
	private float lastTapTime = -1000;

	public bool TapSuccessful
    {
		// True within 0.2 s either side of the recorded tap; with the -1000 start and Time.time
		// near 0, the difference is about 1000, so it is false.
		get{ return (Mathf.Abs(Time.time - lastTapTime) < 0.2f);}
	}

    private void Awake()
    {
        Instance = this;

        // Triggers are collected before being switched off, since FindObjectsOfType returns only
        // active objects and a trigger disabled first would be missing from this list.
        object[] allTriggers = FindObjectsOfType(typeof(TriggerBase));
        foreach (TriggerBase trigger in allTriggers)
        {
            Triggers.Add(trigger);
            if (trigger.DisabledByDefault)
            {
                trigger.gameObject.SetActive(false);
            }
        }

        object[] characterObjects = FindObjectsOfType(typeof(PlayerCharacter));
        foreach (PlayerCharacter character in characterObjects)
        {
            PlayerCharacters.Add(character);
        }
    }

    public Dialog DisplayEventModalDialog(string dialogText, EventDialogType type, Action<Dialog,string> handler = null)
    {
        // An open modal dialog blocks a new one and the caller gets null; a closed or non-modal
        // current dialog is replaced.
        if (CurrentDialog != null && CurrentDialog.IsModal && !CurrentDialog.IsClosed)
        {
            return null;
        }

        CurrentDialog = new Dialog(dialogText, type, true, handler);

        return CurrentDialog;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
            MenuAnimationControl.Instance.CanBeOpened = !MenuAnimationControl.Instance.CanBeOpened;
        
        if (Input.GetKeyDown(KeyCode.DownArrow))
            AudioListener.volume = 0;
        if (Input.GetKeyDown(KeyCode.UpArrow))
            AudioListener.volume = 1;
    }

    private void OnGUI()
    {
        // for now, just show message
        if (CurrentDialog != null)
        {
            if (CurrentDialog.IsClosed)
            {
                CurrentDialog = null;
            }
            else
            {
                // A 400 by 200 box centred horizontally; on a 1080-pixel-high screen its top sits
                // at 1080 / 1.2 - 100 = 800.
                GUILayout.BeginArea(new Rect(Screen.width / 2f - 200, Screen.height / 1.2f - 100, 400, 200));
                GUILayout.Box(CurrentDialog.DialogText);

                switch (CurrentDialog.Type)
                {
                    case EventDialogType.YES_NO:

                        if (GUILayout.Button("Yes"))
                        {
                            CurrentDialog.HandleResponse("YES");
                        }
                        if (GUILayout.Button("No"))
                        {
                            CurrentDialog.HandleResponse("NO");
                        }
                        break;
                    case EventDialogType.OK:

                        if (GUILayout.Button("Ok"))
                        {
                            CurrentDialog.HandleResponse("OK");
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                GUILayout.EndArea();
            }
        }
    }
}
