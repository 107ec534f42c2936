/*
 * Shows this marker at the active combat entity's position when enabled, and hides it when
 * disabled.
 */
using UnityEngine;


public class ActiveEntityMarker : MonoBehaviour
{

  public void Disable()
  {
    gameObject.SetActive(false);
  }

  public void Enable(CombatChallengeEntity activeEntity)
  {
    gameObject.transform.position = activeEntity.transform.position;
    gameObject.SetActive(true);
  }
}
