/*
 * On click, has the active menu screen redraw its GUI for the selected character.
 */
using UnityEngine;

public class RaiseTraitButton : MonoBehaviour
{

  public UILabel myTrait;

  void OnClick()
  {
    MenuScreen.activeScreen.ChangeGUI();
  }
}
