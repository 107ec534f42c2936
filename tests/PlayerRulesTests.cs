/*
 * Checks PlayerCharacter levelling and PlayerInventory slot handling against the tables in
 * PlayerCharacterData. The tests read Tlob's values from row 1 and Nate's from row 0 of each
 * table, with the second index as level minus one. Both classes use the "Engine" collection
 * because they touch the static LevelUpScreen.levelUpDifferences dictionary and engine objects.
 */
using UnityEngine;
using Xunit;

// XP and levelling against PlayerCharacterData's tables.
[Collection("Engine")]
public class PlayerCharacterRulesTests
{
	static PlayerCharacter Hero(string name)
	{
		var go = new GameObject(name);
		// The object starts inactive so Name and CombatChallengeData are set before Awake reads
		// them.
		go.SetActive(false);
		var hero = go.AddComponent<PlayerCharacter>();
		hero.Name = name;
		hero.CombatChallengeData = new CombatChallengeEntityStats();
		// Awake runs on activation and sets the starting level's stats.
		go.SetActive(true);
		// Clears any entry left in the static dictionary, so each test starts with no recorded
		// gains.
		LevelUpScreen.levelUpDifferences.Remove(hero);
		return hero;
	}

	[Fact]
	public void AnAwardGainsOneLevelAndCarriesTheSurplus()
	{
		var tlob = Hero("Tlob");
		int[] next = PlayerCharacterData.playerNextXp;
		Assert.Equal(1, tlob.Level);

		// Adding next[0] - 1 leaves Tlob exactly one point short of level 2.
		tlob.CurrentXp += next[0] - 1;
		Assert.Equal(1, tlob.Level);

		// Enough for two levels, but one award gives one level.
		tlob.Hitpoints = 1;
		// The total is next[0] + next[1] + 1. One level costs next[0], which leaves next[1] + 1:
		// that is enough for another level, but the XP is kept instead.
		tlob.CurrentXp += next[1] + 2;
		Assert.Equal(2, tlob.Level);
		Assert.Equal(next[1] + 1, tlob.CurrentXp);
		Assert.Equal(PlayerCharacterData.playerMaxHp[1][1], tlob.MaxHitpoints);
		Assert.Equal(tlob.MaxHitpoints, tlob.Hitpoints);
		Assert.Equal(PlayerCharacterData.playerStr[1][1], tlob.CombatChallengeData.Strength);
		Assert.Equal(PlayerCharacterData.playerSpd[1][1], tlob.CombatChallengeData.Agility);
		Assert.Equal(PlayerCharacterData.playerInt[1][1], tlob.CombatChallengeData.Intellect);
		// The test expects 2 trait points after one level.
		Assert.Equal(2, tlob.traitPoints);

		// The carried surplus levels again on the next award.
		tlob.CurrentXp += 0;
		Assert.Equal(3, tlob.Level);
		Assert.Equal(1, tlob.CurrentXp);
	}

	[Fact]
	public void LevelUpsRecordTheStatGainsTogether()
	{
		var nate = Hero("Nate");
		nate.CurrentXp += PlayerCharacterData.playerNextXp[0];
		nate.CurrentXp += PlayerCharacterData.playerNextXp[1];
		Assert.Equal(3, nate.Level);

		// The gains from both level-ups add up into one entry, giving level 3's stats minus level
		// 1's. TP is expected to be 2.
		var gains = LevelUpScreen.levelUpDifferences[nate];
		// The entry is removed so the static dictionary does not carry it into other tests.
		LevelUpScreen.levelUpDifferences.Remove(nate);
		Assert.Equal(PlayerCharacterData.playerMaxHp[0][2] - PlayerCharacterData.playerMaxHp[0][0], gains["HP"]);
		Assert.Equal(PlayerCharacterData.playerStr[0][2] - PlayerCharacterData.playerStr[0][0], gains["STR"]);
		Assert.Equal(PlayerCharacterData.playerSpd[0][2] - PlayerCharacterData.playerSpd[0][0], gains["SPD"]);
		Assert.Equal(PlayerCharacterData.playerInt[0][2] - PlayerCharacterData.playerInt[0][0], gains["INT"]);
		Assert.Equal(2, gains["TP"]);
	}
}

// Equip slots, use marks and the removal of used items after a fight.
[Collection("Engine")]
public class PlayerInventoryRulesTests
{
	static PlayerInventory Inventory()
	{
		return new GameObject("Inventory").AddComponent<PlayerInventory>();
	}

	static Item Potion(string name)
	{
		return new Item { Name = name };
	}

	[Fact]
	public void ItemsFillThreeSlotsThenTheBagAndSwapWhenEquipped()
	{
		var inventory = Inventory();
		Item a = Potion("A"), b = Potion("B"), c = Potion("C"), d = Potion("D");
		var key = new NamedQuestItem("Key");
		// The quest item goes only to QuestItems. Of the rest, the first three take the slots and
		// D goes to the bag.
		foreach (var item in new Item[] { a, b, key, c, d }) inventory.AddItem(item);
		Assert.Equal(new[] { a, b, c }, inventory.EquippedItems);
		Assert.Equal(new[] { d }, inventory.Items);
		Assert.Equal(new[] { key }, inventory.QuestItems);

		// The slot's item goes back to the bag.
		inventory.EquipItem(d, 1);
		Assert.Equal(new[] { a, d, c }, inventory.EquippedItems);
		Assert.Equal(new[] { b }, inventory.Items);

		// Unequipping removes the slot itself, so the list gets shorter and A is added to the end
		// of the bag.
		inventory.UnEquipItem(0);
		Assert.Equal(new[] { d, c }, inventory.EquippedItems);
		Assert.Equal(new[] { b, a }, inventory.Items);
	}

	[Fact]
	public void UsedSlotsAreRefilledFromTheBagOrRemoved()
	{
		var inventory = Inventory();
		// The same-named items potion2 and spare are what let the potion slot be kept.
		Item potion = Potion("Potion"), ether = Potion("Ether"), potion2 = Potion("Potion"), spare = Potion("Potion");
		foreach (var item in new[] { potion, ether, potion2, spare }) inventory.AddItem(item);
		inventory.UseItem(potion);
		inventory.UseItem(ether);
		inventory.RemoveUsedEquippedItems();
		// The used potion's slot stays, refilled by the spare; the ether's slot goes.
		Assert.Equal(new[] { potion, potion2 }, inventory.EquippedItems);
		Assert.Empty(inventory.Items);
		// There are always three use marks, however many slots remain.
		Assert.Equal(new[] { false, false, false }, inventory.equippedItemsUsed);

		inventory.UseItem(potion2);
		inventory.RemoveUsedEquippedItems();
		// No spare is left this time, so potion2's slot is removed.
		Assert.Equal(new[] { potion }, inventory.EquippedItems);

		// A fight's start clears the marks.
		inventory.UseItem(potion);
		// With the marks cleared, the next removal takes nothing away.
		inventory.ResetEquippedItems();
		inventory.RemoveUsedEquippedItems();
		Assert.Equal(new[] { potion }, inventory.EquippedItems);
	}
}
