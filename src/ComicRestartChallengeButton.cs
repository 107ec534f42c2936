/*
 * Runs the handler that ComicCamera.DisplayRestartButton assigned. With none set, a click does
 * nothing.
 */
using UnityEngine;

public class ComicRestartChallengeButton : MonoBehaviour 
{
    public System.Action RestartClicked;
    void OnClick () {
        if (RestartClicked != null) { RestartClicked(); }
    }
}
