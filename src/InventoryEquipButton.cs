/*
 * An inventory button that also holds the icon sprite the inventory screen sets for its equipment
 * slot.
 */
using UnityEngine;

public class InventoryEquipButton : InventoryButton {
	public UISprite myIcon;
}
