/*
 * Uses an item: it builds an ItemAbilityContext, starts the item's own chain, and calls Finish
 * after a fixed two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemAbility : Ability
{
    public List<GameObject> ParticleEffects;

    public override AbilityContext GetContext(CombatChallengeEntity caster)
    {
        return new ItemAbilityContext("ITEM", caster);
    }

    public override bool ValidateTarget(AbilityContext context, CombatChallengeEntity target)
    {
        return target.IsAlive;
    }

    protected override IEnumerator CastChain(AbilityContext context)
    {
        ItemAbilityContext ic = (ItemAbilityContext)context;

        // The item's chain is started but not awaited, so Finish runs after two seconds whatever
        // that chain is doing.
        StartCoroutine(ic.Item.CastChain(this, ic));

        yield return new WaitForSeconds(2.0f);

        Finish(context);

        yield return null;
    }
}
