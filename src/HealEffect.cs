/*
 * Calls FadeOut on the swirl after 0.2 seconds, then destroys the whole effect object five seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class HealEffect : MonoBehaviour
{
	public GameObject Swirl;

	void Awake()
	{
		StartCoroutine(Handle());
	}

	private IEnumerator Handle()
	{
		yield return new WaitForSeconds(0.2f);
		Swirl.FadeOut();
		yield return new WaitForSeconds(5f);
		Destroy(gameObject);
	}
}
