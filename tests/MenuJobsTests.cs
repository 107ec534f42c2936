using System.Linq;
using Xunit;

// Jobs 9 to 12 played through the host: the pause menu, the inventory, the heroes' growth, the survey.
public class MenuJobsTests
{
	// The printed lines of one component kind, in the order shown.
	internal static string[] Lines(string output, string component)
	{
		return output.Split('\n').Where(l => l.Contains("[" + component + "]")).ToArray();
	}

	[Fact]
	public void MenuOpensScreensSwitchesHeroesAndCloses()
	{
		var o = HostRunner.Play(@"wait 0.1
click Menu/MenuButton/PopUpCollider
click StatusMenuButton
wait 0.5
show StatusScreen/Name
show StatusScreen/Level
show StatusScreen/XpToNext
show Comic Input Handler
click TlobButton
show StatusScreen/Name
show StatusScreen/Portrait
show StatusScreen/TraitsPage/Trait0/Trait
click EquipMenuButton
show Menu
click InventoryMenuButton
show Menu
click InventoryMenuButton
wait 0.5
show Menu
show Comic Input Handler");
		var labels = Lines(o, "UILabel");
		Assert.Contains("text=\"Nate\"", labels[0]);
		Assert.Contains("text=\"1\"", labels[1]);
		Assert.Contains("text=\"30\"", labels[2]);
		Assert.Contains("text=\"Tlob\"", labels[3]);
		Assert.Contains("text=\"Black Magic\"", labels[4]);
		Assert.Contains("spriteName=\"portrait_tlob\"", Lines(o, "UISprite")[0]);
		var flags = Lines(o, "MenuAnimationControl");
		Assert.Contains("MenuActive=True, Delay=False, DelayTime=0, Status=False, Equip=True,", flags[0]);
		Assert.Contains("Status=False, Equip=False, Inventory=True", flags[1]);
		Assert.Contains("MenuActive=False, Delay=False, DelayTime=0, Status=False, Equip=False, Inventory=False", flags[2]);
		var locks = Lines(o, "NewComicInputHandler");
		Assert.Contains("movementLockCount=1", locks[0]);
		Assert.Contains("movementLockCount=0", locks[1]);
	}

	[Fact]
	public void PotionsAreChosenUsedEquippedDiscardedAndUnequipped()
	{
		var o = HostRunner.Play(@"wait 0.1
click Menu/MenuButton/PopUpCollider
click InventoryMenuButton
wait 0.5
show PlayerInventory
click Item2
show InventoryScreen/Description
click UseButton
click Item0
click UseButton
show PlayerInventory
click Item0
click EquipSlot1
show PlayerInventory
show InventoryScreen/EquipSlot1/Icon
click Item0
click DiscardButton
click Item0
click EquipSlot1
show PlayerInventory
show InventoryScreen/Items/Item0
show InventoryScreen/DiscardButton");
		var inv = Lines(o, "PlayerInventory");
		// Four healing potions from the story fill the three slots and overflow to the pack.
		Assert.Contains("Items=[TeamHealPotion RevivePotion HealingPotion], EquippedItems=[HealingPotion HealingPotion HealingPotion]", inv[0]);
		Assert.Contains("text=\"Healing Potion\nRestores health points to one character.\"", o);
		// Nate is at full health: the healing potion is refused and kept; the team potion is used up.
		Assert.Contains("Items=[RevivePotion HealingPotion],", inv[1]);
		// With the slots full, equipping swaps the chosen slot's potion back to the pack.
		Assert.Contains("Items=[HealingPotion HealingPotion], EquippedItems=[HealingPotion RevivePotion HealingPotion]", inv[2]);
		Assert.Contains("spriteName=\"Revive Potion\"", Lines(o, "UISprite")[0]);
		// Discard drops one of the two; a slot pressed with nothing chosen is unequipped.
		Assert.Contains("Items=[HealingPotion RevivePotion], EquippedItems=[HealingPotion HealingPotion]", inv[3]);
		Assert.Contains("itemID=\"Healing Potion\"", Lines(o, "InventoryItemChoose")[0]);
		Assert.Contains("DiscardButton (inactive)", o);
	}

	[Fact]
	public void XpAcrossALevelRaisesTheHeroesAndTheLevelUpScreenStepsThroughThem()
	{
		// The XP comes in through the property a battle's award goes through.
		var o = HostRunner.Play(@"wait 0.1
send PlayerTeam set_CurrentXp 35
click FinishedContinue
show LevelUpScreen
click LevelUpContinue
show LevelUpScreen/TopName
click LevelUpContinue
click Menu/MenuButton/PopUpCollider
click StatusMenuButton
show StatusScreen/Level
show StatusScreen/XpToNext
show PlayerTeam");
		var labels = Lines(o, "UILabel");
		Assert.Contains("text=\"Nate Level Up!\"", labels[0]);
		Assert.Contains("text=\"Level 2\"", labels[1]);
		// Only the level gained is recorded, not the starting level's stats.
		Assert.Contains("text=\"HP +" + (PlayerCharacterData.playerMaxHp[0][1] - PlayerCharacterData.playerMaxHp[0][0]) + "\"", labels[2]);
		Assert.Contains("text=\"TP +1\"", labels[6]);
		Assert.Contains("text=\"Tlob Level Up!\"", labels[8]);
		Assert.Contains("text=\"2\"", labels[9]);
		Assert.Contains("text=\"" + (PlayerCharacterData.playerNextXp[1] - 5) + "\"", labels[10]);
		Assert.Contains("Hitpoints=" + PlayerCharacterData.playerMaxHp[1][1] + ", MaxHitpoints=" + PlayerCharacterData.playerMaxHp[1][1] + ", StartingLevel=1, Level=2, traitPoints=2", o);
	}

	[Fact]
	public void SurveyAnswersAreSentAndTheCreditsFollow()
	{
		var o = HostRunner.Play(@"wait 0.1
click Check_Windows
click Check_Mac
click Check_Mac
click Check_SteamNo
click Check_SteamYes
click Check_Price1
click Check_Price3
click RateStar4
wait 0.1
show RateStar4
show RateStar5
type TabletInput iPad Air
type PhoneInput Pixel 7
type CommentInput Fun & short = yes?
click SubmitButton
wait 5
show Comic Input Handler");
		Assert.Contains("open url https://system.enalyzer.com/", o);
		Assert.Contains("survey server received rating=4 tablet=iPad Air phone=Pixel 7 desktop=Windows, steam=Yes price=5$ comment=Fun & short = yes?", o);
		var stars = Lines(o, "UISprite");
		Assert.Contains("spriteName=\"star_full\"", stars[0]);
		Assert.Contains("spriteName=\"star_empty\"", stars[1]);
		Assert.Contains("CurrentWaypoint=Page13_Cred1", Lines(o, "NewComicInputHandler")[0]);
	}
}
