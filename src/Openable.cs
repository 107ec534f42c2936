/*
 * Plays the configured clip on the assigned Animation component, and does nothing if none is
 * assigned.
 */
using UnityEngine;

public class Openable : MonoBehaviour
{
  public string AnimationToPlay;
  public Animation PlayAnimationOn;

  public void Open()
  {
    if (PlayAnimationOn != null)
    {
      PlayAnimationOn.Play(AnimationToPlay);
    }
  }
}
