/*
 * Runs a three-step tap tutorial for TutorialSystem. Each step shows a circle, and its handler
 * replays that step until the tap lands in the wanted zone. On success it sets new text and
 * schedules the next step through LAHelpers.ExecuteIn. The steps run outer, then inner, then
 * middle (the red part), with circle speeds 3, 2 and 1. After the last step the text asks for any
 * tap, and OnTap then closes the tutorial.
 */
using UnityEngine;

public class AttackTutorialScript : TutorialSystemScript
{
  private TutorialSystem system;
  /// <summary>
  /// Set only after the red step succeeds, so OnTap ignores earlier taps.
  /// </summary>
  private bool waitingForTap;

  public override void Start(TutorialSystem system)
  {
    this.system = system;
    // The first circle is scheduled with a delay of 2, and the intro text shows meanwhile.
    LAHelpers.ExecuteIn(2, DisplayOuterTap);
    system.TextLabel.text = "Tap the circle!\nTry tapping the circle while its\non the [FFFF00]outer yellow part!";
  }

  private void DisplayOuterTap()
  {
    system.CreateTutorialTapCircle(3, "tut circle outer", HandleAttackOuterTap);
  }

  void HandleAttackOuterTap(string circleid, TapCircleResult result)
  {
    Debug.Log("Received for id: " + circleid + " " + result);
    // Any other result, including a miss, replays the same outer circle.
    if(result != TapCircleResult.OUTER)
      DisplayOuterTap();
    else
    {
      system.TextLabel.text = "[FFFF00]Great job!!\n[FFFFFF]Now try getting the [FFFF00]inner yellow part";
      LAHelpers.ExecuteIn(2, DisplayInnerTap);
    }
  }

  private void DisplayInnerTap()
  {
    system.CreateTutorialTapCircle(2, "tut circle innner", HandleAttackInnerTap);
  }

  private void DisplayCritTap()
  {
    system.CreateTutorialTapCircle(1, "tut circle red", HandleAttackCritTap);
  }

  void HandleAttackInnerTap(string circleid, TapCircleResult result)
  {
    Debug.Log("Received for id: " + circleid + " " + result);
    if (result != TapCircleResult.INNER)
      DisplayInnerTap();
    else
    {
      system.TextLabel.text = "[FF0000]Amazing!\n[FFFFFF]Time for the [FF0000]red part!";
      LAHelpers.ExecuteIn(2, DisplayCritTap);
    }
  }


  void HandleAttackCritTap(string circleid, TapCircleResult result)
  {
    Debug.Log("Received for id: " + circleid + " " + result);
    // MIDDLE is the zone the text calls the red part.
    if (result != TapCircleResult.MIDDLE)
      DisplayCritTap();
    else
    {
      system.TextLabel.text = "Good job\nYour heroes attack can combo up to 3 \nattacks in a single turn!\nTo keep your combo going, you \nneed to succesfully tap the circle.\nIf you miss, your combo will stop.\n\n(Tap anywhere to continue)";
      waitingForTap = true;
    }
  }

  public override void OnTap()
  {
    // This override never calls the base OnTap, so OnTapped is never run for this script.
    if (waitingForTap)
    {
      system.CloseTutorial();
    }
  }
}
