/*
 * A clickable scene trigger that, while Enabled, sends itself on the trigger-clicked event; Use
 * disables it only when OneTimeUse is set.
 */
using UnityEngine;

public class TriggerBase : MonoBehaviour
{
	public string TriggerName;
	public bool DisabledByDefault = false;
	public bool OneTimeUse = false;
	public bool Enabled = true;
	
	public void Trigger() {
		if (!Enabled) { return; }
		
		Debug.Log ("Triggering " + TriggerName);
		EventMessageSystem.MessageEventEventTriggerClicked.Send(this);
	}
	
	public void Use() {
		if (OneTimeUse) { Disable(); }
	}
	
	public void Disable() {
		Enabled = false;
	}
	
	public static void CloseOnAnyHandler(Dialog dialog, string response) {
		dialog.Close();
	}
}
