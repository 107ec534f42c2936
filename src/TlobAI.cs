/*
 * Heals Nate with TLOB_HEAL when he is alive and at or below HealPercentage, otherwise ends the
 * turn. With the default 0.6, a health of 0.6 heals and 0.61 does not.
 */
using UnityEngine;

public class TlobAI : CombatChallengeAI
{
    public float HealPercentage = .6f;

    public override void DoTurn()
    {
        var nate = Challenge.GetEntity("Nate");

        if (nate.IsAlive && nate.CombatStats.HealthPercentage <= HealPercentage)
        {
            var heal = AbilityData.Instance.GetAbility("TLOB_HEAL");
            var healContext = heal.GetContext(Owner);
            healContext.AddTarget(nate);
            Challenge.ExecuteContext(healContext);
        }
        else
        {
            Owner.EndTurn();
        }

        base.DoTurn();
    }
}
