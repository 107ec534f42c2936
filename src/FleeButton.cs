/*
 * On click, broadcasts a flee attempt on the combat message channel with no payload.
 */
using UnityEngine;

public class FleeButton : MonoBehaviour {
	public FleeButton()
	{
	}
	void OnClick()
	{
		EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_FLEEATTEMPTED);
	}
}
