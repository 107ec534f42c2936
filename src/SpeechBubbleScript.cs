using UnityEngine;
using System.Collections;

//Makes a speechbubble play a sound effect every time it shows a letter. Requires an Audio Source.
[RequireComponent(typeof(AudioSource))]
public class SpeechBubbleScript : MonoBehaviour {

	/// <summary>
	/// Never reset, so each bubble types its text only once, even if the camera comes back.
	/// </summary>
	private bool Activated; //Makes sure the bubble only pops up once per page. Is true when the currentWaypoint is the speech bubbles waypoint.
	private bool GoNext;
	private bool WaitingForInput;
	public bool ContainsColoredText;
	public ComicWaypoint CurrentWaypoint;
	public ComicWaypoint SpeechBubbleWaypoint;
	public float speed;
	/// <summary>
	/// Delay in seconds before typing and the fade begin.
	/// </summary>
	private float FadeDelay = 0.8f;

	private GameObject InputHandler; //Links to the Comic Input Handler.
	private GameObject CamCam; //Links to the Camera the Speech Bubble is attached to.

	public UILabel EmptyTextLabel;
	public UILabel TextLabel; //Links to the UI (TextBox) Object that the speechBubble will use to display text.
	public float DelayPerCharacters; //How many seconds between each letters in the speech bubble will appear
	
	//When the object becomes active.
	private void Start () {
		//Finds the links to the Comic Input Handler and the Camera useed.
		InputHandler = GameObject.Find("Comic Input Handler");		
		CamCam = GameObject.FindGameObjectWithTag("ComicCam");
	}
	
	//Updates per frame.
	private void Update () {
		
		//Updates CurrentWaypoint to the current waypoint specified in the Comic Input Handler script.
		CurrentWaypoint = InputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint;
		
		//When the speech bubbles waypoint is the one the camera is on, it activates the speech bubble once.
		if (CurrentWaypoint == SpeechBubbleWaypoint){
			if (!Activated){
				StartCoroutine(ActivateSpeechBubble());
				Activated = true;
			}
		}
	}
	
	//Activated when the camera is on the right waypoint.
	//This waypoints references to a layer till which the camera scrolling layer is on,
	//which for the first page is bundled with the first part of the speech bubbles.
	public IEnumerator ActivateSpeechBubble () {
		
		yield return new WaitForSeconds(FadeDelay);
		DisplayText(TextLabel.text, DelayPerCharacters);
		animation["SpeechBubbleFade"].speed = 1f;
		animation.Play("SpeechBubbleFade");
		GetComponent<UIPanel>().enabled = true;
		
		yield return null;
	}
	
	//Sets up the TextLabel for the speech bubble and sets a delay per character variable.
	public void DisplayText(string text, float delayPerCharacters) {
		StartCoroutine(displayText(text, delayPerCharacters));
	}
	
	// Displays the text through the TextLabel and also one character at a time, and checks after every letter if it should be told to play the sound effect every updated character.
	// Called by the DisplayText function.
	private IEnumerator displayText(string text, float delayPerCharacters) {
		// Clears the label before the start delay, so the bubble is empty while it fades in.
		TextLabel.text = text.Substring(0, 0);
		yield return new WaitForSeconds(speed);
		int i = 0;
		// Loops one character past the end so that the final, complete frame is reached. Setting
		// GoNext jumps straight to the full text. Nothing in this script sets GoNext.
		while (i <= text.Length) {
			if (GoNext) {
				i = text.Length;
			}
			
			//When the Update checks if it should play a sound for each updated letter, it needs to specify which soundscript, so for this one we tell it this one.
			StartCoroutine(CamCam.GetComponent<SpeechBubbleSound>().PlayTextSound());
			
			if (i >= text.Length) {
				break;
			}
			
			// A bracketed markup tag is revealed whole in a single step, so NGUI never shows half
			// a colour code. If a '[' has no matching ']', indexing runs past the end and throws.
			if (text[i] == '[') {
				while (true) {
					if (text[i] == ']') {
						i++;
						TextLabel.text = text.Substring(0, i);
						break;
					}
					i++;
				}
			}

			TextLabel.text = text.Substring(0, i);
			yield return new WaitForSeconds(delayPerCharacters);
			i++;
		}

		// Makes sure the label ends with exactly the original text.
		TextLabel.text = text;
		GoNext = false;
		WaitingForInput = true;
	}
	
	
	//Activates the Speech bubble with a set delay and as soon as the speech bubble has been activated the text will appear.
	public IEnumerator AvoidPanel () {
		
		yield return new WaitForSeconds(FadeDelay);
		DisplayText(TextLabel.text, DelayPerCharacters);
		animation["SpeechBubbleFade"].speed = 1f;
		animation.Play("SpeechBubbleFade");
		GetComponent<UIPanel>().enabled = true;
		
		yield return null;
	}
	
	//Activates the Speech bubble with a set delay and as soon as the speech bubble has been activated the text will appear.
	public IEnumerator FightPanel () {
		
		yield return new WaitForSeconds(FadeDelay);
		DisplayText(TextLabel.text, DelayPerCharacters);
		animation["SpeechBubbleFade"].speed = 1f;
		animation.Play("SpeechBubbleFade");
		GetComponent<UIPanel>().enabled = true;
		
		yield return null;
	}
}
