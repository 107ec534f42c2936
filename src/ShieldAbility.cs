/*
 * Shields one living target. After one second of the burst animation, TlobShieldBuff is applied,
 * and Finish runs two seconds later.
 */
using System.Collections;
using UnityEngine;

public class ShieldAbility : Ability {

	public GameObject ShieldParticle;

    protected override IEnumerator CastChain(AbilityContext context) {
        CombatChallengeEntity caster = context.Caster;
        CombatChallengeEntity target = context.GetTarget(0);

        caster.Animation.Play("SpellBurst");
        caster.PlayIdleAnimation();

        yield return new WaitForSeconds(1.0f);

        bool appliedNew = false;

        var buff = BaseBuff.ApplyBuff<TlobShieldBuff>(target, caster, out appliedNew);

        // Only a first application spawns the particle; reapplying only resets the duration and
        // keeps the existing particle.
        if (appliedNew)
        {
            // Keeps only the target's yaw so the shield stays upright.
            Quaternion rot = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y, 0);

            buff.ShieldParticle = (GameObject)Instantiate(ShieldParticle, target.transform.position, rot);
        }

        yield return new WaitForSeconds(2.0f);

        Finish(context);
        
		yield return null;
	}

    public override bool ValidateTarget(AbilityContext context, CombatChallengeEntity target) {
        return target.IsAlive;
	}
}
