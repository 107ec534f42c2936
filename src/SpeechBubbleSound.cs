using UnityEngine;
using System.Collections;

/// <summary>
/// Must sit on the object tagged "ComicCam" that also has an AudioSource. Each call restarts the
/// clip, so rapid calls cut one another off.
/// </summary>
public class SpeechBubbleSound : MonoBehaviour {
				
	//Plays the sound from the speech bubble when its called.
	//Called by the displayText function in the SpeechBubbleScript.cs.
	public IEnumerator PlayTextSound () {
		
		audio.Play();
		
		yield return null;
	}
}
