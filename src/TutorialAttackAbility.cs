/*
 * Replaces the melee strike with a tutorial version. The tap circle cannot fail and pauses
 * partway, and the chain waits for a tap instead of for a fixed time. A player attacker deals
 * double damage on an inner tap. An AI attacker hitting a defending target deals three quarters of
 * its damage, and an inner tap also stuns it. Unlike the base chain, a stunned attacker still
 * deals its reduced damage.
 */
using UnityEngine;
using System.Collections;

public class TutorialAttackAbility : EnemyAttackAbility {

	public override bool ValidateTarget(AbilityContext context, CombatChallengeEntity target) {
		return target.AI != context.Caster.IsAI;
	}

	protected override IEnumerator AbilityChain(AbilityContext context) {
		CombatChallengeEntity caster = context.Caster;
		CombatChallengeEntity target = context.GetTarget(0);

		caster.Animation.CrossFade("Idle", 0.2f);
		string comboAnimation = caster.GetComboAnimation(1);

		// Player attacker; unlike the base chain, this does not check caster.AI.
		if (!caster.IsAI) {
			caster.PlayAnimation(comboAnimation, false, 0.1f);
			caster.BegunAttackAnimation();

			// Speed 0 holds the swing completely still until a tap arrives.
			caster.Animation[comboAnimation].speed = 0.0f;

			TapCircleResult result = TapCircleResult.FAILED;
			float totalAnimationTime = caster.Animation[comboAnimation].length;
			float preHitPercent = 0.0f;

			CombatChallengeEntityAnimationData animData = caster.GetComponent<CombatChallengeEntityAnimationData>();
			if (animData != null)
				preHitPercent = animData.GetAttackDelay(0);

			float postHitPercent = 1.0f - preHitPercent;

			float preHitTime = totalAnimationTime * preHitPercent;
			float postHitTime = totalAnimationTime * postHitPercent;

			var attackTap = context.Challenge.CreateAttackTapCircle(target, caster.CombatStats.CalculateCritChance(), "ComboAttack1", delegate(string id, TapCircleResult r) {
				result = r;
			}, 1);

			// Pauses at 0.6 and cannot fail, so the wait below ends only when the player taps.
			attackTap.PauseAt = 0.6f;
			attackTap.CanFail = false;

			attackTap.SetCenterText("Click\nHere!");

			// Polls every 0.1 s while result is still FAILED.
			while (result == TapCircleResult.FAILED) {
				yield return new WaitForSeconds(0.1f);
			}
			// Shown for every tap, since any tap ends the wait.
			context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("Good!", caster, Color.green);

			caster.Animation[comboAnimation].speed = 1.0f;

			yield return new WaitForSeconds(preHitTime);

			caster.PlayAttackSound(0);

			int damage = caster.CombatStats.CalculateDamage();
			// An inner tap doubles the damage (30 becomes 60); an outer tap keeps it.
			switch (result) {
				case TapCircleResult.OUTER:
					break;
				case TapCircleResult.INNER:
					damage = damage * 2;
					break;
				default:
					break;
			}

			target.TakeDamage(caster, damage);
			GameObject pObj = (GameObject)Instantiate(HitParticle, target.transform.position + (Vector3.up * 0.5f), Quaternion.identity);
			Destroy(pObj, 2.0f);

			yield return new WaitForSeconds(postHitTime);

			caster.EndedAttackAnimation();

			caster.PlayAnimation("AttackToIdle1", false, 0.1f);
			caster.PlayIdleAnimation(true, 0.5f);

			yield return new WaitForSeconds(0.65f);
		} else {

			caster.PlayAnimation(comboAnimation, false, 0.1f);
			caster.BegunAttackAnimation();

			float totalAnimationTime = caster.Animation[comboAnimation].length;

			float preHitPercent = 0.0f;

			CombatChallengeEntityAnimationData animData = caster.GetComponent<CombatChallengeEntityAnimationData>();
			if (animData != null)
				preHitPercent = animData.GetAttackDelay(0);

			float postHitPercent = 1.0f - preHitPercent;

			float preHitTime = totalAnimationTime * preHitPercent;
			float postHitTime = totalAnimationTime * postHitPercent;

			int damage = caster.CombatStats.CalculateDamage();

			// Defending target: the player taps to block.
			if (target.IsDefending) {
				var result = TapCircleResult.FAILED;

				caster.Animation[comboAnimation].speed = 0.0f;

				var attackTap = context.Challenge.CreateAttackTapCircle(target, caster.CombatStats.CalculateCritChance(), "ComboAttack1", delegate(string id, TapCircleResult r) {
					result = r;
				}, 1);
				attackTap.PauseAt = 0.6f;
				attackTap.CanFail = false;
				attackTap.SetCenterText("Click\nHere!");

				while (result == TapCircleResult.FAILED) {
					yield return new WaitForSeconds(0.1f);
				}

				caster.Animation[comboAnimation].speed = 1.0f;

				yield return new WaitForSeconds(preHitTime);

				caster.PlayAttackSound(0);

				// Example: 30 becomes (int)22.5 = 22, and an inner tap then gives (int)(22 ×
				// 0.666667) = 14.
				damage = (int)(damage * 0.75f);

				bool stunned = false;
				switch (result) {
					default:
						break;
					case TapCircleResult.INNER:
						damage = (int)(damage * 0.666667f);
						stunned = true;
						break;
				}

				// The stun is set in addition to the damage, not in place of it.
				if (stunned) {
					caster.IsStunned = true;
					context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("[00FF00]Good![FFFFFF]\nStunned!", caster, Color.white, 1.0f);
				}

				// Skips the hit and its particle when the reductions round the damage down to 0.
				if (damage > 0) {
					target.TakeDamage(caster, damage);
					GameObject pObj = (GameObject)Instantiate(HitParticle, target.transform.position + (Vector3.up * 0.5f), Quaternion.identity);
					Destroy(pObj, 2.0f);
				}
			} else {
				// Without defense, the full damage lands after preHitTime with no tap.
				yield return new WaitForSeconds(preHitTime);
				target.TakeDamage(caster, damage);
				GameObject pObj = (GameObject)Instantiate(HitParticle, target.transform.position + (Vector3.up * 0.5f), Quaternion.identity);
				Destroy(pObj, 2.0f);
			}
			yield return new WaitForSeconds(postHitTime);

			caster.EndedAttackAnimation();

			caster.PlayAnimation("AttackToIdle1", false, 0.1f);
			caster.PlayIdleAnimation(true, 0.5f);

			yield return new WaitForSeconds(0.65f);
		}

	}

}
