/*
 * Base data for an item: name, icon names, particle index and target count, plus a random integer
 * ID set at construction. By default CastChain yields once and does nothing, and PassiveCast
 * removes this item from the player inventory and returns true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Item {
	
	/// <summary>
	/// Universal Unique IDentifier
	/// </summary>
	public int UUID;
	public string Name;
	public string Description = string.Empty;
	public string IconName;
	public string SecondaryIconName;
	public int ItemParticleIndex;
	public int TargetCount;
		
	public Item()
	{
		// With int bounds Random.Range excludes the maximum, so the ID is drawn from int.MinValue
		// up to int.MaxValue minus one; two items can draw the same value.
		UUID = Random.Range(int.MinValue, int.MaxValue);
	}
	
	public virtual IEnumerator CastChain(ItemAbility itemab, ItemAbilityContext itemAbilityContext)
	{
		yield return null;
	}
	
	
	public virtual bool PassiveCast(PlayerCharacter target)
	{
		PlayerInventory.Instance.RemoveItem(this);
		return true;
	}
}

[System.Serializable]
public class NamedQuestItem : Item
{
	/// <summary>
	/// Quest items get an empty icon name, no particle index and no targets; the inventory stores
	/// them in its quest list.
	/// </summary>
	public NamedQuestItem(string name)
	{
		Name = name;
		IconName = string.Empty;
		ItemParticleIndex = 0;
		TargetCount = 0;
	}
}
