/*
 * Forwards an NGUI click as a ContinuePressed message to the configured object.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour {

	public GameObject continueObject;
	
	void OnClick()
	{
		continueObject.SendMessage("ContinuePressed");
	}
}
