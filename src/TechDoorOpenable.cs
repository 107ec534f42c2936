/*
 * Opens a door: plays its animation if one is assigned, then turns the green indicator on and the
 * red one off, skipping any that are unassigned.
 */
using UnityEngine;

public class TechDoorOpenable : MonoBehaviour
{
  public string AnimationToPlay;
  public Animation PlayAnimationOn;

  public GameObject GreenLight;
  public GameObject RedLight;

  public void Open()
  {
    Debug.Log("Open!");
    if (PlayAnimationOn != null)
    {
      PlayAnimationOn.Play(AnimationToPlay);
    }

    if (GreenLight)
    {
      GreenLight.SetActive(true);
    }
    if (RedLight)
    {
      RedLight.SetActive(false);
    }
  }
}
