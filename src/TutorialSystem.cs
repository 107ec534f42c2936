/*
 * Hosts one tutorial at a time. DisplayTutorial stores the script and finish callback, shows the
 * overlay held in the first child, and calls the script's Start with this system. Scripts drive
 * the label and tap circles through this object. While a script is set, every left mouse press
 * goes to its OnTap. CloseTutorial hides the overlay, drops the script and invokes the callback.
 */
using System;
using UnityEngine;

public class TutorialSystem : InstancedMonoBehaviour<TutorialSystem>
{
  public Camera Camera;
  public UILabel TextLabel;
  private Action onFinish;
  private TutorialSystemScript script;

  private void Awake()
  {
    // The overlay stays hidden until a tutorial is displayed.
    transform.GetChild(0).gameObject.SetActive(false);
  }

  public void CreateTutorialTapCircle(float speed, string id, TapCircleTapped ontap)
  {
    Debug.Log("Starting tap circle " + id + " " + ontap.Method.Name);
    // The two bands of 0.1 leave 0.8, split into crit 0.52 and hit 0.28.
    float outerSize = 0.1f;
    float middleSize = 0.1f;
    float innerSize = 1 - outerSize - middleSize;
    float crit = innerSize * 0.65f;
    float hit = innerSize * 0.35f;
    // Started on the first TapCircleCreator found under this object.
    GetComponentInChildren<TapCircleCreator>().StartTapFeature(speed, outerSize, hit, crit, new Vector3(-0.25f, 0), id, ontap, 1);
  }

  private void Update()
  {
    if (Input.GetMouseButtonDown(0) && script != null)
    {
      script.OnTap();
    }
  }

  public void DisplayTutorial(TutorialSystemScript pscript, Action onFinished)
  {
    script = pscript;
    onFinish = onFinished;
    transform.GetChild(0).gameObject.SetActive(true);
    // Start runs after the overlay is made active.
    script.Start(this);
  }

  public void CloseTutorial()
  {
    transform.GetChild(0).gameObject.SetActive(false);
    // Cleared before the callback, so taps are ignored once closed and a tutorial it opens keeps
    // its script.
    script = null;
    if (onFinish != null)
    {
      onFinish();
    }
  }
}
