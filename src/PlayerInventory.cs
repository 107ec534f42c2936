/*
 * Holds the player's spirit and items as a singleton, with unequipped items in Items, equipped
 * ones in EquippedItems, and quest items in their own list. Copies are separate Item objects, so
 * counts and unique names come from scanning Items by Name. Equipping moves an item out of Items
 * and unequipping moves it back, while equippedItemsUsed marks equipped slots as used so that
 * RemoveUsedEquippedItems can consume them later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInventory : InstancedMonoBehaviour<PlayerInventory>
{
	public int CurrentSpirit;
	public int MaxSpirit = 10;
	public int SpiritGainedPerAttackTaken = 1;
	public int SpiritGainedPerAttackDone = 1;

	public List<Item> Items = new List<Item>();
	public List<Item> EquippedItems = new List<Item>();
	public List<NamedQuestItem> QuestItems = new List<NamedQuestItem>();
	/// <summary>
	/// Flags by slot index, parallel to EquippedItems, with three entries.
	/// </summary>
	public List<bool> equippedItemsUsed = new List<bool>() { false, false, false };
	
	public void GainSpirit(int amount)
	{
		// Gains are clamped to the range 0 to MaxSpirit: at 9 of 10, gaining 3 gives 10, and a
		// negative amount stops at 0. Listeners receive the new value.
		CurrentSpirit = Mathf.Clamp(CurrentSpirit + amount, 0, MaxSpirit);
		EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_SPIRITCHANGED, CurrentSpirit);
	}
	
	public bool HasEnoughSpirit(int cost)
	{
		return CurrentSpirit >= cost;
	}
	
	public void RemoveSpirit(int amount)
	{
		// Removal is not clamped; HasEnoughSpirit lets callers check first, and overspending
		// throws after the value has already dropped, without sending a message.
		CurrentSpirit -= amount;
		if (CurrentSpirit < 0)
		{
			throw new System.Exception("Spirit less than 0 - too much spirit removed (???)");
		}
		EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_SPIRITCHANGED, CurrentSpirit);
	}
	
	public void AddItem(Item item)
	{
			
		// Quest items go to QuestItems; any other item fills an equip slot while fewer than three
		// are equipped and goes to Items after that.
		if (item is NamedQuestItem)
		{
			Debug.Log("Added quest item: "+item.Name);
			// The cast selects the NamedQuestItem overload, so this call does not recurse.
			AddItem((NamedQuestItem)item);
		}
		else if(EquippedItems.Count < 3)
		{
			EquipItem(item, EquippedItems.Count);
		}
		else
		{
			Items.Add(item);
		}
	}

	public void AddItem(NamedQuestItem item)
	{
		QuestItems.Add(item);
	}
	
	public void RemoveItem(Item item)
	{
		if (item is NamedQuestItem)
		{
			QuestItems.Remove((NamedQuestItem)item);
		}
		else
		{
			Items.Remove(item);
		}
	}

	public void RemoveItemByName(string itemName)
	{
		// Removes only the first unequipped copy with that name.
		Item item = Items.Find(x => x.Name == itemName);
		if (item != null)
		{
			Items.Remove(item);
		}
	}

	public void RemoveEquippedItem(Item item)
	{
		// While unequipped copies remain, one of them is consumed and the equipped item keeps its
		// slot; only the last copy leaves the slot.
		if (GetItemCountFromName(item.Name) > 0)
		{
			RemoveItemByName(item.Name);
		}
		else
		{
			EquippedItems.Remove(item);
		}
	}
	
	public void RemoveItem(NamedQuestItem item)
	{
		QuestItems.Remove(item);
	}

	public void EquipItem(Item item, int spot)
	{
		// For a spot inside the list, the current item returns to Items and the new one leaves
		// Items to take its place. For a spot past the end, the item is appended, so it lands at
		// index Count rather than at the spot.
		if(EquippedItems.Count > spot && EquippedItems[spot] != null)
		{
			Debug.Log("Swapping item "+item.Name+" to spot "+spot);
			Items.Add(EquippedItems[spot]);
			// RemoveItem removes this exact object, because Item does not override equality.
			RemoveItem(item);
			EquippedItems[spot] = item;
		}
		else
		{
			Debug.Log("Equipping item "+item.Name+" to spot "+spot);
			RemoveItem(item);
			EquippedItems.Add(item);
		}
	}
	
	public void UnEquipItem(int spot)
	{
		UnEquipItem(EquippedItems[spot]);
	}
	
	public void UnEquipItem(Item item)
	{
		// Null or empty-named items are left alone; removing an item shifts the later slots down
		// by one.
		if(item != null && item.Name != string.Empty)
		{
			EquippedItems.Remove(item);
			Items.Add(item);
		}
	}
	
	public List<Item> GetAllItems()
	{
		return Items;
	}
	
	public Item GetItemFromName(string name)
	{
		Item item = Items.Find(x => x.Name == name);
		
		if(item == null)
		{
			item = QuestItems.Find(x => x.Name == name);
		}
		
		return item;
	}
	
	public Item GetEquippedItemFromName(string name)
	{
		return EquippedItems.Find(x => x.Name == name);
	}
	
	public Item GetQuestItemFromName(string name)
	{
		return QuestItems.Find(x => x.Name == name);
	}
	
	public int GetItemCountFromName(string name)
	{
		// Counts only unequipped copies; equipped and quest items are not included.
		return Items.FindAll(x => x.Name == name).Count;
	}
	
	public List<string> GetUniqueItems()
	{
		// Gives the distinct names in first-seen order: Items named Healing, Revive, Healing give
		// the list Healing, Revive.
		List<string> itemNames = new List<string>();
		foreach(Item item in Items)
		{
			if(!itemNames.Contains(item.Name))
			{
				itemNames.Add(item.Name);
			}
		}
		return itemNames;
	}

	public List<string> GetEquippedItems()
	{
		List<string> names = new List<string>();
		foreach(Item item in EquippedItems)
		{
			if(item != null && item.Name != string.Empty)
			{
				names.Add(item.Name);
			}
		}
		return names;

	}

	public void ResetEquippedItems()
	{
		for( int i=0; i < equippedItemsUsed.Count; i++)
		{
			equippedItemsUsed[i] = false;
		}
	}

	public void UseItem( Item item )
	{
		// Marks the slot that holds this exact equipped object.
		equippedItemsUsed[EquippedItems.IndexOf(item)] = true;
	}

	public void RemoveUsedEquippedItems()
	{
		// Walks backward so that removing a slot does not shift indexes that are still to be
		// visited, and clears every flag. Example: flags true, false, true handle slot 2 and then
		// slot 0.
		for( int i=equippedItemsUsed.Count-1; i>=0; i--)
		{
			if( equippedItemsUsed[i] )
			{
				RemoveEquippedItem( EquippedItems[i] );
			}
			equippedItemsUsed[i] = false;
		}
	}

	public Item GetEquippedItemFromIndex( int index )
	{
		return EquippedItems[index];
	}
}
