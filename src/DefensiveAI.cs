/*
 * Heals Nate with TLOB_HEAL when he is alive and below half health, otherwise ends the owner's
 * turn. A health of 0.4 heals and a health of 0.5 does not.
 */
using UnityEngine;

public class DefensiveAI : CombatChallengeAI
{
    public override void DoTurn()
    {
        var heal = AbilityData.Instance.GetAbility("TLOB_HEAL");
        var nate = Challenge.GetEntity("Nate");
        var healContext = heal.GetContext(Owner);
        healContext.AddTarget(nate);

        bool nateIsAlive = nate.IsAlive;

        if (nateIsAlive)
        {
            // Null CombatStats ends the turn instead of healing.
            if (nate.CombatStats != null && nate.CombatStats.HealthPercentage < .5f)
            {
                Challenge.ExecuteContext(healContext);
            }
            else
            {
                Owner.EndTurn();
            }
        }
        else
        {
            Owner.EndTurn();
        }

        base.DoTurn();
    }
}
