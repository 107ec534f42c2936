/*
 * Keeps one static selected-character name and the most recently initialised screen. Setting a
 * non-empty name re-initialises that screen, which redraws through ChangeGUI only when its shown
 * character differs.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour
{

  public static MenuScreen activeScreen;

  [System.NonSerialized]
  public string shownCharacter = string.Empty;
  private static string _playerSelected = "Nate";

  public static string playerSelected
  {
    get { return _playerSelected; }
    set
    {
      // An empty name is ignored and the previous selection stays.
      if (value != string.Empty)
      {
        _playerSelected = value;
        if (activeScreen != null)
        {
          activeScreen.Init();
        }
      }
    }
  }

  public virtual void Init()
  {
    if (playerSelected != shownCharacter)
    {
      ChangeGUI();
    }

    // Registered after the possible redraw, so later selection changes reach this screen through
    // the setter.
    activeScreen = this;
  }

  public virtual void ChangeGUI()
  {
    shownCharacter = playerSelected;
  }
}
