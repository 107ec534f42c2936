/*
 * A click sends an item-selected message carrying itemID, which SetupItemButton assigns.
 */
using UnityEngine;

public class GUIItemButton : MonoBehaviour {

	public string itemID;
	void OnClick()
	{
		EventMessageSystem.MessageEventEventCustomEvent.Send("CombatGUI:ItemSelected", itemID);
	}
}
