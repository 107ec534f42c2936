/*
 * Performs a melee attack. CastChain walks the caster up to the target, runs AbilityChain, walks
 * back, then calls Finish. When a player attacks, a tap circle lets a good tap double the damage.
 * When an enemy hits a defending target, the defender gets a tap circle, and an inner tap stuns
 * the attacker instead of letting the hit land. While the tutorial flag is set, contexts and
 * validation are redirected to the ability with ID TUT_ATTACK.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttackAbility : Ability {

    public GameObject HitParticle;

    public override bool ValidateTarget(AbilityContext context, CombatChallengeEntity target) {
        // Defers to the tutorial ability's rule so that targeting matches the chain that Execute
        // will run.
        if (TutorialScript.UseTutorialAttack) {
            return AbilityData.Instance.GetAbility("TUT_ATTACK").ValidateTarget(context, target);
        } else
            return base.ValidateTarget(context, target);
    }

    public override AbilityContext GetContext(CombatChallengeEntity caster) {
        string spellId = ID;
        // Execute resolves by this id, so the tutorial chain runs instead of this one.
        if (TutorialScript.UseTutorialAttack)
            spellId = "TUT_ATTACK";
        AbilityContext context = new AbilityContext(spellId, caster, 1) {
            TargetValidator = ValidateTarget
        };
        Debug.Log("Using ID " + context.SpellId);
        return context;
    }

    protected override IEnumerator CastChain(AbilityContext context) {
        yield return StartCoroutine(MeleeCastChain(context));

        Finish(context);
    }

    private IEnumerator MeleeCastChain(AbilityContext context) {
        // Captured before moving, so MoveToOriginal can return the caster to its starting spot.
        Vector3 originalPos = context.Caster.transform.position;

        yield return StartCoroutine(MoveToTarget(context));

        yield return StartCoroutine(AbilityChain(context));

        yield return StartCoroutine(MoveToOriginal(originalPos, context));
    }

    protected virtual IEnumerator AbilityChain(AbilityContext context) {
        CombatChallengeEntity caster = context.Caster;
        CombatChallengeEntity target = context.GetTarget(0);

        caster.Animation.CrossFade("Idle", 0.2f);

        // Only combo step 1 runs; the loop also stops early when the target is dead or the caster
        // has no clip for the step.
        int comboCount = 1;

        for (int c = 1; c <= comboCount; ++c) {
            if (!target.IsAlive) break;

            string comboAnimation = caster.GetComboAnimation(c);
            if (caster.Animation[comboAnimation] == null) break;

            // Player-controlled attacker: the player times the hit.
            if (!caster.IsAI && caster.AI == null) {
                caster.PlayAnimation(comboAnimation, false, 0.1f);
                caster.BegunAttackAnimation();

                // Nearly freezes the swing while the tap circle is on screen.
                caster.Animation[comboAnimation].speed = 0.05f;

                TapCircleResult result = TapCircleResult.FAILED;
                float totalAnimationTime = caster.Animation[comboAnimation].length;
                float preHitPercent = 0.0f;

                CombatChallengeEntityAnimationData animData = caster.GetComponent<CombatChallengeEntityAnimationData>();
                if (animData != null)
                    preHitPercent = animData.GetAttackDelay(c - 1);

                float postHitPercent = 1.0f - preHitPercent;

                // Example: a 1.2 s clip with a delay of 0.5 gives preHitTime 0.6 and postHitTime
                // 0.6.
                float preHitTime = totalAnimationTime * preHitPercent;
                float postHitTime = totalAnimationTime * postHitPercent;

                // The callback writes result through the closure; if the player never taps, result
                // stays FAILED.
                var attackTap = context.Challenge.CreateAttackTapCircle(target, caster.CombatStats.CalculateCritChance(), "ComboAttack" + c, delegate(string id, TapCircleResult r) {
                    if (r == TapCircleResult.INNER) {
                        context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("Good!", caster, Color.green);
                    }
                    result = r;
                }, c);

                attackTap.SetCenterText("Click\nHere!");

                // With preHitTime 0.6 this waits (1.0 - 0.6) + 0.2 = 0.6 s for the tap before the
                // swing resumes at normal speed.
                yield return new WaitForSeconds((1.0f - preHitTime) + 0.2f);

                caster.Animation[comboAnimation].speed = 1.0f;

                yield return new WaitForSeconds(preHitTime);

                caster.PlayAttackSound(c - 1);

                int damage = caster.CombatStats.CalculateDamage();
                // An inner tap doubles the damage (30 becomes 60); an outer tap or no tap keeps
                // the base value.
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
            } else {
                // AI attacker: the target may defend by tapping.
                TapCircleResult result = TapCircleResult.FAILED;

                float totalAnimationTime = caster.Animation[comboAnimation].length;

                float preHitPercent = 0.0f;

                CombatChallengeEntityAnimationData animData = caster.GetComponent<CombatChallengeEntityAnimationData>();
                if (animData != null)
                    preHitPercent = animData.GetAttackDelay(c - 1);

                float postHitPercent = 1.0f - preHitPercent;

                float preHitTime = totalAnimationTime * preHitPercent;
                float postHitTime = totalAnimationTime * postHitPercent;

                caster.PlayAnimation(comboAnimation, false, 0.1f);
                caster.BegunAttackAnimation();

                // A defending target gets a tap circle with a fixed 0.2 crit chance, and the swing
                // is slowed while it is shown.
                if (target.IsDefending) {
                    caster.Animation[comboAnimation].speed = 0.05f;

                    var attackTap = context.Challenge.CreateAttackTapCircle(target, 0.2f, "ComboAttack" + c, delegate(string id, TapCircleResult r) {
                        if (r == TapCircleResult.INNER) {
                            context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("Good!", target, Color.green);
                        }
                        result = r;
                    }, 1);
                    attackTap.SetCenterText("Click\nHere!");

                    yield return new WaitForSeconds((1.0f - preHitTime) + 0.2f);

                    caster.Animation[comboAnimation].speed = 1.0f;
                } else {
                    // The extra 0.1 s is taken back from the post-hit wait below.
                    yield return new WaitForSeconds(preHitTime + 0.1f);
                }

                caster.PlayAttackSound(c - 1);

                int damage = caster.CombatStats.CalculateDamage();
                if (target.IsDefending)
                    damage = (int)(damage * 0.666667f);

                bool stunned = false;
                switch (result) {
                    default:
                        break;
                    // An inner tap stuns the attacker, and the hit is not applied at all.
                    case TapCircleResult.INNER:
                        damage = (int)(damage * 0.666667f);
                        stunned = true;
                        break;
                }

                if (stunned) {
                    caster.IsStunned = true;
                    context.Challenge.GetGUI<IpadChallengeGUI>().DamageText("[FFFFFF]\nStunned!", caster, Color.white, 1.0f);
                } else {
                    target.TakeDamage(caster, damage);
                    GameObject pObj = (GameObject)Instantiate(HitParticle, target.transform.position + (Vector3.up * 0.5f), Quaternion.identity);
                    Destroy(pObj, 2.0f);
                }

                // The 0.1 s is subtracted here to balance the 0.1 s added before an undefended
                // hit.
                yield return new WaitForSeconds(postHitTime - 0.1f);

                caster.EndedAttackAnimation();
            }

            if (!target.IsAlive) break;
        }
        // Returns to idle after the loop, then waits 0.65 s so the blend can finish before the
        // walk back.
        caster.PlayAnimation("AttackToIdle1", false, 0.1f);
        caster.PlayIdleAnimation(true, 0.5f);

        yield return new WaitForSeconds(0.65f);
    }

    private IEnumerator MoveToOriginal(Vector3 original, AbilityContext context) {
        yield return new WaitForSeconds(0.1f);

        // Plays the withdraw clips only if the caster has them.
        if (context.Caster.Animation["IdleToWithdraw"]) {
            context.Caster.Animation.CrossFade("IdleToWithdraw", 0.5f);
            context.Caster.Animation.CrossFadeQueued("Withdraw");
        }

        context.Caster.MoveToPoint(original, 5.0f);

        // Polls every 0.2 s until the move reaches the saved position.
        while (!context.Caster.IsAtTarget) {
            yield return new WaitForSeconds(0.2f);
        }

        context.Caster.PlayIdleAnimation(false, 0.2f);
    }

    private IEnumerator MoveToTarget(AbilityContext context) {
        CombatChallengeEntity caster = context.Caster;
        CombatChallengeEntity target = context.GetTarget(0);

        Vector3 originalPos = caster.transform.position;

        Vector3 dir = target.transform.position - originalPos;
        float dist = dir.magnitude;

        // Stops 1 unit short of the target: for a target 5 units away, the point is 4 units along
        // the direction.
        Vector3 point = originalPos + (dir.normalized * (dist - 1.0f));

        caster.MoveToPoint(point, 3.0f);
        caster.LookAtPoint(point);

        caster.Animation.Play("Run");
        caster.PlayRunningSound();

        // Polls every 0.1 s; the running sound stops only after arrival.
        while (!caster.IsAtTarget) {
            yield return new WaitForSeconds(0.1f);
        }
        caster.StopRunningSound();
    }

    private bool WasStunned(TapCircleResult tapResult, MinimumStunLevel minimumStunLevel) {
        if (tapResult == TapCircleResult.FAILED)
            return false;
        switch (minimumStunLevel) {
            case MinimumStunLevel.IMPOSSIBLE: return false;
            case MinimumStunLevel.ANY: return true;
            case MinimumStunLevel.CRIT: {
                    if (tapResult == TapCircleResult.MIDDLE)
                        return true;
                    break;
                }
            case MinimumStunLevel.MID_OR_CRIT: {
                    if (tapResult == TapCircleResult.MIDDLE || tapResult == TapCircleResult.INNER)
                        return true;
                    break;
                }
        }
        return false;
    }
}
