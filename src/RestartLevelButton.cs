/*
 * On click, reloads the currently loaded scene by index, restarting the level.
 */
using UnityEngine;

public class RestartLevelButton : MonoBehaviour
{
  void OnClick()
  {
    Application.LoadLevel(Application.loadedLevel);
  }
}
