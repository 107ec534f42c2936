/*
 * Base for tutorial scripts: Start receives the system. The default OnTap logs and then runs
 * whatever action is stored in OnTapped, and with none set a tap does nothing.
 */
using System;
using UnityEngine;

public abstract class TutorialSystemScript
{

  public Action OnTapped = null;

  public abstract void Start(TutorialSystem system);

  public virtual void OnTap()
  {
    Debug.Log(OnTapped);
    if (OnTapped != null)
      Debug.Log(OnTapped.Method);
    if (OnTapped != null)
    {
      Debug.Log("Tapping method not null");
      OnTapped();
    }
  }
}
