/*
 * Forwards a click to the active inventory screen together with this button's ID, which selects
 * the action there.
 */
using UnityEngine;

public class InventoryButton : MonoBehaviour {

	public string ButtonID = string.Empty;
	

	void OnClick()
	{
		((InventoryScreen)MenuScreen.activeScreen).InventoryButtonCall(ButtonID);
	}
}
