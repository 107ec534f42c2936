/*
 * Gives one target a buff. The caster plays a cheer animation, and after 0.35 seconds
 * NateCheerBuff is applied with particles that last five seconds. Finish runs two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CheerAbility : Ability {

	public int Duration = 3;
	public GameObject CheerReceiveParticles;
    
	public override AbilityContext GetContext(CombatChallengeEntity caster) {
		// No TargetValidator is set, so any entity is accepted, including the caster or a dead
		// one.
		return new AbilityContext(ID, caster, 1);
	}

	protected override IEnumerator CastChain(AbilityContext context) {
		CombatChallengeEntity caster = context.Caster;
		CombatChallengeEntity target = context.GetTarget(0);

        caster.Animation.Play("SpellCheer");
        caster.PlayIdleAnimation();

		yield return new WaitForSeconds(0.35f);

		bool appliedNew;
		BaseBuff.ApplyBuff<NateCheerBuff>(target, caster, out appliedNew);
		
        GameObject particle = (GameObject)Object.Instantiate(CheerReceiveParticles, target.transform.position, Quaternion.identity);
        Object.DestroyObject(particle, 5.0f);

		yield return new WaitForSeconds(2.0f);
		
		Finish(context);

		yield break;
	}

}
