/*
 * Heals one living target by a fixed 55. Particles are spawned on the target and destroyed after
 * five seconds. The heal and its green text come half a second into the cure animation, and Finish
 * runs 1.5 seconds later.
 */
using System.Collections;
using UnityEngine;

public class HealAbility : Ability {

    public GameObject HealParticles;

    protected override IEnumerator CastChain(AbilityContext context) {
        CombatChallengeEntity caster = context.Caster;
        CombatChallengeEntity target = context.GetTarget(0);

        var healParticles = Instantiate(HealParticles, target.transform.position, Quaternion.identity);
        Destroy(healParticles, 5.0f);

        caster.Animation.Play("SpellCure");
        caster.PlayIdleAnimation();

        yield return new WaitForSeconds(0.5f);

        target.CombatStats.Heal(caster , 55);
        // The text is fixed to match the fixed heal amount.
        context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("+55", target, Color.green);

        yield return new WaitForSeconds(1.5f);

        Finish(context);
        
		yield return null;
	}

    public override bool ValidateTarget(AbilityContext context, CombatChallengeEntity target) {
        // Unlike the default rule, this lets the caster heal itself.
        return target.IsAlive;
	}
}
