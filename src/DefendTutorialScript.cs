/*
 * Walks the player through defending. It shows two timed text screens, then a tap circle that
 * repeats until the player hits any zone. Each hit zone sets its own explanation and stores an
 * action in the inherited OnTapped hook. TutorialSystem routes screen taps to the base OnTap, so
 * the next tap shows the flee screen. That screen's own hook closes the tutorial on the tap after.
 */
using System;

public class DefendTutorialScript : TutorialSystemScript
{
  private TutorialSystem system;

  public override void Start(TutorialSystem system)
  {
    this.system = system;
    system.TextLabel.text = "Defending\n\nIf you dont feel like fighting your way out of a bad\nsituation, maybe you should just consider running away!";
    // Nested delays: the second message follows after 5, and the circle appears 5 after that.
    LAHelpers.ExecuteIn(5, () =>
      {
        system.TextLabel.text = "When a defending character gets attacked, you have\nthe opportunity to reduce the damage taken,\nor even stun your enemy\n\nTry tapping the circle!";
        LAHelpers.ExecuteIn(5, DisplayOuterTap);
      });
  }

  private void DisplayOuterTap()
  {
    system.CreateTutorialTapCircle(2, "defendoutertap", HandleAttackOuterTap);
  }

  /// <summary>
  /// Only FAILED replays the circle; the three hit zones share one flow and differ only in their
  /// text.
  /// </summary>
  void HandleAttackOuterTap(string circleid, TapCircleResult result)
  {
    switch (result)
    {
      case TapCircleResult.FAILED:
        system.TextLabel.text = "You missed. Try again";
        DisplayOuterTap();
        break;
      case TapCircleResult.OUTER:
        system.TextLabel.text =
          "You tapped in the [FFFF00]Outer [FFFFFF]yellow part.\nThis part gives the [FF0000]least [FFFFFF]damage reduction\nand chance of stunning your enemy.\n\n(Tap anywhere to continue)";
        OnTapped = () =>
          {
            // Cleared first; DisplayPostTap then stores the closing hook, so each tap advances
            // exactly one screen.
            OnTapped = null;
            DisplayPostTap(result);
          };
        break;
      case TapCircleResult.MIDDLE:
        system.TextLabel.text =
          "You tapped in the [FF0000]Critical [FFFFFF]part.\nThis part gives the [00FF00]best [FFFFFF]damage reduction\nand chance of stunning your enemy.\n\n(Tap anywhere to continue)";
        OnTapped = () =>
        {
          OnTapped = null;
          DisplayPostTap(result);
        };
        break;
      case TapCircleResult.INNER:
        system.TextLabel.text =
          "You tapped in the [FFFF00]Inner [FFFFFF]yellow part.\nThis part gives a [FFFF00]decent [FFFFFF]damage reduction\nand chance of stunning your enemy.\n\n(Tap anywhere to continue)";
        OnTapped = () =>
        {
          OnTapped = null;
          DisplayPostTap(result);
        };
        break;
      // Any other enum value throws ArgumentOutOfRangeException.
      default:
        throw new ArgumentOutOfRangeException("result");
    }
  }

  private void DisplayPostTap(TapCircleResult result)
  {
    system.TextLabel.text =
      "If you manage to stun [FF0000]all[FFFFFF] your enemies,\nyou can flee from the battle.\nYou can flee when the button in the top-right corner\nbecomes active.\n\n(Tap anywhere to continue)";
    OnTapped = () =>
    {
      // Cleared before closing, so further taps on this script run no action.
      OnTapped = null;
      system.CloseTutorial();
    };
  }
}
