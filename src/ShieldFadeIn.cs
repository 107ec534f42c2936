using UnityEngine;
using System.Collections;

public class ShieldFadeIn : MonoBehaviour {
	
	/// <summary>
	/// Plays the "ShieldUseFade" clip once at AnimSpeed, speed seconds after the camera reaches
	/// this object's waypoint.
	/// </summary>
	public ComicWaypoint CurrentWaypoint; //Is used to compare with which waypoint the Comic Input Handler says is the current one.
	public ComicWaypoint SpeechBubbleWaypoint; //The waypoint the text shows up.
	public float speed;
	public float AnimSpeed;
	
	/// <summary>
	/// Set once and never reset. Returning to the page will not replay the animation.
	/// </summary>
	private bool Activated; //Makes sure the the camera only moves once per page.
	private GameObject InputHandler; //Links to the Comic Input Handler script.
	
	public GameObject Child;
	
	private void Start () {
		//Fins the link to the Comic Input Handler.
		InputHandler = GameObject.Find("Comic Input Handler");
	}
	
	private void Update () {
		
		//Updates CurrentWaypoint to the current waypoint specified in the Comic Input Handler script.
		CurrentWaypoint = InputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint;
		
		//Checks if CurrBubble is the current waypoint and waits for an input.
		if (CurrentWaypoint == SpeechBubbleWaypoint && !Activated){
			StartCoroutine (ActivateSpellAnim());
			Activated = true;
		}
	}
	
	

	public IEnumerator ActivateSpellAnim () {
		
		yield return new WaitForSeconds(speed);
		
		// Needs an Animation component that holds a clip named "ShieldUseFade".
		animation["ShieldUseFade"].speed = AnimSpeed;
		animation.Play("ShieldUseFade");
		

		
		yield return null;
	}
}
