/*
 * Maps item and skill names to the fixed text shown for them, using two lookups that each switch
 * on the exact, case-sensitive name. Equipment, suits and potions share the first lookup, so
 * potion keys with spaces such as "Healing Potion" must be passed exactly as written; skills use
 * the second. The two lookups differ on a miss: the equipment one logs and builds a generic
 * sentence from the name, while the skill one logs a warning and returns an empty string. Embedded
 * \n breaks lay the text out over several lines.
 */
using UnityEngine;

public static class DescriptionsData
{
	/// <summary>
	/// Returns a multi-line description whose last line usually states the stat bonus; every listed
	/// case returns a literal, so only unlisted names reach the default branch.
	/// </summary>
	public static string GetDescriptionOfEquipment(string equipmentName)
	{
		switch(equipmentName)
		{
		// Each case label is the item name as passed in by callers; a name that differs in case or
		// spacing falls through to the default rather than matching.
		case "SharpsandDagger":
			return "A sharp dagger.\n+1 damage";
		case "ClayDagger":
			return "A dagger made from clay\nto make it even sharper.\n+2 damage";
		case "CeramicDagger":
			return "A light and very sharp dagger.\n+3 damage";
		case "GlassFiberDagger":
			return "The lightest dagger around.\nIt's also really sharp.\n+4 damage";
		case "LightSwordV2":
			return "An upgrade for Nates\npowerfull Light Sword.\n+2 damage and +100% strength";
		case "LightSwordV3":
			return "The ultimate upgrade for\nNates Light Sword.\n+4 damage and +100% strength";
		case "DryWoodStaff":
			return "An old wooden staff.\nNo Bonus";
		case "WoodStaff":
			return "A wooden staff\n+2 damage and +0.2 intelligens";
		case "AshStaff":
			return "A staff cut from an ash tree\nthis is good for channeling magic.\n+3 damage and +0.5 intelligens";
		case "OakStaff":
			return "A powerfull staff made out of oak\nthis channels magic very well\n+4 damage and +1 intelligens";
		case "BasicGloves":
			return "A normal pair of gloves.\n+1 damage";
		case "BrassKnuckles":
			return "A pair of knuckles for\nexstra punching power.\n+2 damage";
		case "IronKnuckles":
			return "A pair of knuckles made of iron.\n+3 damage";
		case "SpikedKnuckles":
			return "A pair of spiked knuckles\nfor making your punches painfull.\n+4 damage";
		case "FireAxeV2":
			return "An upgrade for Myas Fire Axe.\n+2 damage and +100% strength";
		case "FireAxeV3":
			return "The final upgrade of Myas Fire Axe.\n+4 damage and +100% strength";
		case "PowerRing":
			return "An enchanted ring.\nIt's quite heavy.\n+15% strength";
		case "SmartPendant":
			return "An enchanted ring.\nIt's very pretty.\n+15% intelligens";
		case "ProtectionArmlet":
			return "An armlet made of metal.\nGood for deflecting attacks.\n+2 armor";
		case "NightGoggles":
			return "See all there is to see.\nDetects traps and hidden rooms";
		case "TrapFinder":
			return "A scout is always prepared.\nDetects traps";
		case "TreasureSensor":
			return "No treasure slips by me!\nDetects hidden rooms";
		case "QuickBoots":
			return "Run like the wind!\n+1 movementspeed";
		case "JumperBoots":
			return "Next best thing to flying!\n+1 jumping power";
		case "WingedBoots":
			return "Noone can catch the wearer of these.\n+1 movement speed and +1 jumping power";
		case "HeroSuit":
			return "Become a real hero of the light.\nNo Bonus";
		case "GaludaSuit":
			return "Become the fanciest apprentice\nin all the dungeons!\nNo Bonus";
		case "GladiatorSuit":
			return "Become a fearsome gladiator.\n+1 attacks pr. round";
		case "GladiatorSuitV2":
			return "This is the armor used \nby the most powerfull gladiators.\n+2 attacks pr. round";
		case "WitchSuit":
			return "Let Tlob embrace the dark powers\nand turn into a witch.\nNo Bonus";
		case "NurseSuit":
			return "Being gentle and caring\nTlob is a perfect nurse.\nNo Bonus";
			
			case "RageMonster":
			return "Turns K-ken into a raging beast.\nNo Bonus";
			case "AcidMonster":
			return "Turns K-ken into an acidic fiend.\nNo Bonus";
		// Consumables are looked up here too, and their keys keep the spaces of their display
		// names, unlike the equipment keys above.
		case "Healing Potion":
			return "Restores health points to one character.";
		case "Multi Healing Potion":
			return "Restores health points\nto all player characters.";
		case "Revive Potion":
			return "Revives a nearby fallen\nally with 50% HP and MP.";
		case "Revive All Potion":
			return "Revives all fallen allies\nwith 50% HP and MP.";
		// A null or unknown name lands here; a C# string switch sends null to default, so a null
		// name yields the text "This is a " with nothing after it.
		default:
			Debug.Log("Couldn't find a description of "+equipmentName);
			return "This is a "+equipmentName;
		}
	}
	
	/// <summary>
	/// Returns one line of skill text; versioned skills such as CheerV2 need their own case, since
	/// the version suffix is part of the key.
	/// </summary>
	public static string GetSkillDescription(string skillName)
	{
		switch(skillName)
		{
		case "BlobLaunch":
			return "Jump and do damage upon landing.";
		case "BlobRoll":
			return "Roll the blob damaging all characters it hits.";
		case "BuffArmor":
			return "Gain 3 extra armor for 3 rounds.";
		case "BuffArmorV2":
			return "Gain 3 extra armor for 3 rounds.";
		case "Burst":
			return "Bursts targets with magical damage.";
		case "Charm":
			return "The target can't act the next 3 rounds.";
		case "Cheer":
			return "Target gains 2 extra strength for 3 rounds.";
		case "CheerV2":
			return "Target gains 3 extra strength for 3 rounds.";
		case "CheerV3":
			return "Target gains 4 extra strength for 3 rounds.";
		case "Cleave":
			return "Hit the targets in front of the caster.";
		case "CleaveV2":
			return "Hit the targets in front of the caster.";
		case "CrystalWave":
			return "Make crystals erupt from the ground\nin front of the caster.";
		case "Cure":
			return "Heals all characters in target area.";
		case "DebuffArmor":
			return "Reduces target armor for a short duration";
		case "DrainLife":
			return "Steals life from the target";
		case "DrainLifeV2":
			return "Steals life from the target";
		case "Protect":
			return "Intercept attacks made on an ally for 1 turn.";
		case "Rush":
			return "Gain an extra move this turn.";
		case "Shield":
			return "Target gains 5 armor and magic resist for 3 rounds.";
		case "Stomp":
			return "Damages all target around the caster.";
		case "Whirlwind":
			return "Hit targets around the caster for massive damage.";
		// Unlike the equipment lookup, a miss returns an empty string, so callers get no text to
		// show and only the warning marks the gap.
		default:
			Debug.LogWarning("No description for skill "+skillName+" found. Please Add description");
			return string.Empty;
		}
	}
}
