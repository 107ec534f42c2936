/*
 * Shows the player's unequipped items in a fixed pool of slots and runs actions on the chosen one.
 * ChangeGUI fills the slots from the inventory's unique item names and refreshes the equip icons.
 * Item slots set chosenPotion, which moves the highlight and the description, and action buttons
 * call InventoryButtonCall, which changes the inventory and then calls ChangeGUI again.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryScreen : MenuScreen {
	
	public GameObject[] itemPool;
	public UILabel itemDescription;
	
	public GameObject discardButton;
	public GameObject inspectButton;
	public GameObject useButton;
	public InventoryEquipButton[] equipButton;
	
	/// <summary>
	/// The current potion that is picked
	/// </summary>
	private GameObject _chosenPotion;
	/// <summary>
	/// Setting a new value hides the old slot's Background sprite, shows the new one's, and updates
	/// the description and the discard button; setting null blanks the text and hides discard.
	/// </summary>
	public GameObject chosenPotion
	{
		get
		{
			return _chosenPotion;
		}
		set
		{
			if (value != _chosenPotion)
			{
				if (_chosenPotion != null)
				{
					GetSpecificSprite("Background",_chosenPotion).gameObject.SetActive(false);					
				}
				_chosenPotion = value;
				if (_chosenPotion != null)
				{
					GetSpecificSprite("Background",_chosenPotion).gameObject.SetActive(true);
					// The description is the item ID on one line followed by its looked-up
					// equipment description.
					itemDescription.text = _chosenPotion.GetComponent<InventoryItemChoose>().itemID +"\n"+ 
						DescriptionsData.GetDescriptionOfEquipment(_chosenPotion.GetComponent<InventoryItemChoose>().itemID);
					discardButton.SetActive(true);
				}
				else
				{
					itemDescription.text = string.Empty;
					discardButton.SetActive(false);
				}
			}
			else if(!_chosenPotion)
			{
				// Reached when null is assigned while already null, so repeated clears still blank
				// the text and hide discard.
				itemDescription.text = string.Empty;
				discardButton.SetActive(false);
			}
		}
	}
	
	public override void Init()
	{
		// shownCharacter is emptied when the menu closes, so reopening the menu starts with no
		// item chosen.
		if (shownCharacter == string.Empty) { chosenPotion = null; }
		base.Init();
	}
	
	public override void ChangeGUI()
	{
		base.ChangeGUI();
		UpdateEquipButtons();
		List<string> items = PlayerInventory.Instance.GetUniqueItems();
		Debug.Log(items.Count);
		// i is declared outside the loops: the first loop fills one slot per unique name until
		// slots or names run out, and the second hides the rest. With 6 slots and 4 names, slots 0
		// to 3 are filled and 4 to 5 hidden; names beyond the pool length are not shown.
		int i=0;
		for (; i < itemPool.Length && i < items.Count; i++)
		{
			GameObject thePotion = itemPool[i];
			thePotion.SetActive(true);
			thePotion.GetComponentInChildren<InventoryItemChoose>().itemID = items[i];
			UISprite[] allSprites = thePotion.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in allSprites)
			{
				if(sprite.name == "ItemIcon")
				{
					// The icon comes from the first unequipped item with that name, and the label
					// shows how many unequipped copies exist.
					sprite.spriteName = PlayerInventory.Instance.GetItemFromName(items[i]).SecondaryIconName;
				}
			}
			thePotion.GetComponentInChildren<UILabel>().text = PlayerInventory.Instance.GetItemCountFromName(items[i]).ToString();
		}
		for (; i < itemPool.Length; i++)
		{
			itemPool[i].SetActive(false);
		}
	}
	
	public void InventoryButtonCall(string id)
	{
		// With an item chosen, the ID picks an action on it; with none, only Equip0 to Equip2 act,
		// and they unequip that slot if it is filled.
		if(chosenPotion != null)
		{
			string itemName = chosenPotion.GetComponentInChildren<InventoryItemChoose>().itemID;
			Item item = PlayerInventory.Instance.GetItemFromName(itemName);
			switch(id)
			{
			case "Use":
				// PassiveCast may consume the item; once no copies remain the selection is
				// dropped, so the setter hides the highlight before the slots are refilled.
				item.PassiveCast(PlayerTeam.Instance.GetCharacter(playerSelected));
				if(PlayerInventory.Instance.GetItemCountFromName(itemName) <= 0)
				{
					chosenPotion = null;
				}
				ChangeGUI();
				break;
			case "Inspect":
				break;
			case "Discard":
				PlayerInventory.Instance.RemoveItem(item);
				if(PlayerInventory.Instance.GetItemCountFromName(itemName) <= 0)
				{
					chosenPotion = null;
				}
				ChangeGUI();
				break;
			case "Equip0":
				EquipItemToSpot(0, item);
				break;
			case "Equip1":
				EquipItemToSpot(1, item);
				break;
			case "Equip2":
				EquipItemToSpot(2, item);
				break;
			}
			
		}
		else
		{
			switch(id)
			{
			case "Equip0":
				// The count check skips empty slots, because UnEquipItem indexes EquippedItems
				// directly.
				if(PlayerInventory.Instance.EquippedItems.Count > 0)
				{
					PlayerInventory.Instance.UnEquipItem(0);
				}
				break;
			case "Equip1":
				if(PlayerInventory.Instance.EquippedItems.Count > 1)
				{
					PlayerInventory.Instance.UnEquipItem(1);
				}
				break;
			case "Equip2":
				if(PlayerInventory.Instance.EquippedItems.Count > 2)
				{
					PlayerInventory.Instance.UnEquipItem(2);
				}
				break;
			}
			ChangeGUI();
		}
	}
	
	/// <summary>
	/// While fewer than three items are equipped, the item goes to the next free slot whatever slot
	/// was clicked; only when all three are full does it replace the clicked slot, whose old item
	/// EquipItem returns to the list. Example: with one item equipped, clicking Equip2 puts the new
	/// item in slot 1.
	/// </summary>
	private void EquipItemToSpot(int _spotToEquip, Item _itemToEquip)
	{
		if(PlayerInventory.Instance.EquippedItems.Count < 3)
		{
			PlayerInventory.Instance.EquipItem(_itemToEquip, PlayerInventory.Instance.EquippedItems.Count);
		}
		else
		{
			PlayerInventory.Instance.EquipItem(_itemToEquip, _spotToEquip);
		}
		
		if(PlayerInventory.Instance.GetItemCountFromName(_itemToEquip.Name) <= 0)
		{
			chosenPotion = null;
		}
		ChangeGUI();
	}
	
	/// <summary>
	/// Shows each equip button's icon for the item at the same index, and hides the icons past the
	/// equipped count.
	/// </summary>
	private void UpdateEquipButtons()
	{
		List<Item> gear = PlayerInventory.Instance.EquippedItems;
		for(int i=0; i < equipButton.Length; i++)
		{
			UISprite iconSprite = equipButton[i].myIcon;
			if(i < gear.Count)
			{
				iconSprite.enabled = true;
				iconSprite.spriteName = gear[i].SecondaryIconName;
			}
			else
			{
				Debug.Log("An Item was null");
				iconSprite.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Includes inactive children, so a hidden Background sprite can be found and shown again;
	/// returns the first child sprite whose object has the given name, or logs an error and returns
	/// null.
	/// </summary>
	UISprite GetSpecificSprite(string goName,GameObject targetObject)
	{
	     UISprite[] sprites = targetObject.GetComponentsInChildren<UISprite>(true);        
	     foreach (UISprite sprite in sprites)
	     {
	         if (sprite.gameObject.name == goName)
	         {
	             return sprite;
	         }
	     }
		Debug.LogError("Did not find a sprite by the name of "+goName+" in the children");
	     return null;
	}
}
