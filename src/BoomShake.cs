/*
 * Plays the "BoomShake" animation clip once at speed BoomSpeed. It starts BoomDelay seconds after
 * the comic input handler's CurrentWaypoint becomes ActiveAtPoint.
 */
using UnityEngine;
using System.Collections;

public class BoomShake : MonoBehaviour 
{
	bool Updated = false;
	bool AnimationPlayed = false;

	public float BoomDelay;
	public float BoomSpeed;
	public ComicWaypoint ActiveAtPoint;
	GameObject NewComicInputHandler;
	void Update () 
	{

		// The handler is looked up by name only on the first Update, so an object named "Comic
		// Input Handler" must exist by then, or the waypoint check below throws on every frame.
		if(Updated == false)
		{
			NewComicInputHandler = GameObject.Find("Comic Input Handler");	
			Updated = true;
		}

		if(AnimationPlayed == false)
		{
			if(NewComicInputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint == ActiveAtPoint)
			{
				StartCoroutine(BoomShakeAnim());
				// This is set as soon as the coroutine starts, not after the delay, so later
				// frames at the same waypoint never start a second shake.
				AnimationPlayed = true;
			}
		}

	}

	public IEnumerator BoomShakeAnim()
	{
		yield return new WaitForSeconds(BoomDelay);
		animation["BoomShake"].speed = BoomSpeed;
		animation.Play("BoomShake");
		Debug.Log ("Animation Succes!");
		yield return null;
	}
}
