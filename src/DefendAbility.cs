/*
 * Puts the caster into the defending state that EnemyAttackAbility reads to cut damage, and gives
 * a player one spirit.
 */
using System.Collections;
using UnityEngine;

public class DefendAbility : Ability {
	public override AbilityContext GetContext(CombatChallengeEntity caster) {
		// Needs zero targets, so the context is finished at once.
		return new AbilityContext("DEFEND", caster, 0);
	}

	protected override IEnumerator CastChain(AbilityContext context) {

        context.Caster.IsDefending = true;
        context.Caster.PlayIdleAnimation(false);

        if (!context.Caster.IsAI)
        {
            PlayerInventory.Instance.GainSpirit(1);
        }

        yield return null;
        
        Finish(context);
        
		yield break;
	}
}
