/*
 * Defines three potions through their constructors and effects. In combat, the healing potion's
 * CastChain spawns a particle at each target and heals it by 40. Outside combat, PassiveCast heals
 * 15, revives to a quarter of max, or heals the living team by 15; the healing and revive potions
 * are consumed only when they take effect, but the team potion is consumed on every use.
 */
using UnityEngine;
using System.Collections;

public class HealingPotion : Item
{
	public HealingPotion()
	{
		Name = "Healing Potion";
		IconName = "item_hp_potion_single";
		SecondaryIconName = "Health Potion";
		Description = "Heals the target for 40 hitpoints";
		ItemParticleIndex = 0;
		TargetCount = 1;
	}
	
	public override IEnumerator CastChain(ItemAbility itemab, ItemAbilityContext itemAbilityContext)
	{
		foreach (CombatChallengeEntity target in itemAbilityContext.AllTargets())
		{
			// The particle prefab is taken from the ability's list at this item's index, and the
			// spawned instance is destroyed after 5 seconds.
			Object.DestroyObject(Object.Instantiate(itemab.ParticleEffects[itemAbilityContext.Item.ItemParticleIndex], target.transform.position, Quaternion.identity), 5f);
			target.CombatStats.Heal(itemAbilityContext.Caster,40);
			itemAbilityContext.Challenge.GetGUI<IpadChallengeGUI>().DamageText("+40",itemAbilityContext.GetTarget(0),Color.green,1f);
		}
		// The chain finishes two seconds after all targets have been healed.
		yield return new WaitForSeconds(2);
	}
	
	public override bool PassiveCast(PlayerCharacter target)
	{
		// A target at full health is refused and the potion is kept; otherwise it gains 15 up to
		// max, so 90 of 100 becomes 100.
		if(target.Hitpoints < target.MaxHitpoints)
		{
			target.Hitpoints = Mathf.Clamp(target.Hitpoints + 15, 0, target.MaxHitpoints);
			return base.PassiveCast(target);
		}
		else
		{
			return false;
		}
	}
}

public class RevivePotion : Item
{
	public RevivePotion()
	{
		Name = "Revive Potion";
		IconName = "item_revive_potion_single";
		SecondaryIconName = "Revive Potion";
		ItemParticleIndex = 0;
		TargetCount = 1;
	}
	
	public override bool PassiveCast(PlayerCharacter target)
	{
		// Only a character at 0 or below can be revived; a living target returns false and keeps
		// the potion.
		if(target.Hitpoints <= 0)
		{
			// Revives at a quarter of max, rounded: MaxHitpoints 50 gives 12 (RoundToInt rounds
			// 12.5 to even).
			target.Hitpoints = Mathf.RoundToInt(0.25f * target.MaxHitpoints);
			return base.PassiveCast(target);
		}
		else
		{
			return false;
		}
	}
}

public class TeamHealPotion : Item
{
	public TeamHealPotion()
	{
		Name = "Multi Healing Potion";
		IconName = "item_hp_potion_all";
		SecondaryIconName = "Heal All Potion";
		ItemParticleIndex = 0;
		TargetCount = 1;
	}
	
	public override bool PassiveCast(PlayerCharacter target)
	{
		// The target argument is not used for healing: every living, hurt member gains 15 up to
		// max, dead members are skipped, and one potion is consumed even if nobody was healed.
		foreach(PlayerCharacter player in PlayerTeam.Instance.GetAllCharacters())
		{
			if(player.Hitpoints > 0 && player.Hitpoints < player.MaxHitpoints)
			{
				player.Hitpoints = Mathf.Clamp(player.Hitpoints + 15, 0, player.MaxHitpoints);
			}
		}
		
		return base.PassiveCast(target);
	}
}
