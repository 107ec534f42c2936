/*
 * Handles an inventory item slot: the first press plays its click animation, and the second press
 * toggles this slot as the inventory screen's chosen item.
 */
using UnityEngine;

public class InventoryItemChoose : MonoBehaviour {
	public string itemID = string.Empty;
	
	private bool MouseDown;

	void OnPress()
	{
		if(!MouseDown)
		{
			animation["InventoryItemClick"].speed = 1.0f;
			animation.Play("InventoryItemClick");
			MouseDown = true;
		}
		else if (MouseDown)
		{
			// Pressing an already chosen slot clears the choice; any other slot replaces it.
			if(((InventoryScreen)MenuScreen.activeScreen).chosenPotion == gameObject)
			{
				((InventoryScreen)MenuScreen.activeScreen).chosenPotion = null;
			}
			else
			{
				((InventoryScreen)MenuScreen.activeScreen).chosenPotion = gameObject;	
			}
			MouseDown = false;
		}
	}
}
