/*
 * Tab buttons with at most one active. Activating a tab hides the previous tab's content and
 * lowers its button by moveUp. It then shows its own content and raises itself by the same amount.
 */
using UnityEngine;

public class StatusTab : MonoBehaviour
{
  public static StatusTab activeTab;
  public GameObject myTab;
  public float moveUp = 0.15f;

  void OnClick()
  {
    ActivateMe();
  }

  public void ActivateMe()
  {
    // Re-activating the current tab does nothing, so it is never raised twice.
    if (activeTab != this)
    {
      if (activeTab != null)
      {
        activeTab.myTab.SetActive(false);
        activeTab.transform.localPosition -= Vector3.up * moveUp;
      }
      myTab.SetActive(true);
      transform.localPosition += Vector3.up * moveUp;

      activeTab = this;
    }
  }
}
