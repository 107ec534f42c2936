using UnityEngine;
using System.Collections;

public class GetSpellScripts : MonoBehaviour {

	/// <summary>
	/// Plays this object's AudioSource once, speed seconds after its waypoint becomes current.
	/// </summary>
	public ComicWaypoint CurrentWaypoint; //Is used to compare with which waypoint the Comic Input Handler says is the current one.
	public ComicWaypoint SpeechBubbleWaypoint; //The waypoint the text shows up.
	public float speed;
	
	/// <summary>
	/// Set once and never reset, so the sound plays only the first time the waypoint is reached.
	/// </summary>
	private bool Activated; //Makes sure the the camera only moves once per page.
	private GameObject InputHandler; //Links to the Comic Input Handler script.
	
	private void Start () {
		//Fins the link to the Comic Input Handler.
		InputHandler = GameObject.Find("Comic Input Handler");
	}
	
	private void Update () {
		
		//Updates CurrentWaypoint to the current waypoint specified in the Comic Input Handler script.
		CurrentWaypoint = InputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint;
		
		//Checks if CurrBubble is the current waypoint and waits for an input.
		if (CurrentWaypoint == SpeechBubbleWaypoint && !Activated){
			StartCoroutine (ActivateSkillSound());
			Activated = true;
		}
	}
	
	public IEnumerator ActivateSkillSound () {
				
		yield return new WaitForSeconds(speed);

		audio.Play();
		Debug.Log("Played sound");
		
		yield return null;
	}
}
