/*
 * Picks the target of an enemy's basic ATTACK each turn and executes it through the combat
 * challenge, or ends the owner's turn when no candidate is alive. While the tutorial attack is
 * active, Nate is the only candidate. Otherwise a random roll picks Tlob or Nate as the preferred
 * target, and the other is used when the preferred one is dead.
 */
using UnityEngine;

public class AttackAI : CombatChallengeAI
{
    public float ChanceToAttackTlobOutsideOfTutorial = 0.25f;
    
    public override void DoTurn()
    {
        // GetContext binds the ability to its user. Targets are added below before the context is
        // executed.
        var attack = AbilityData.Instance.GetAbility("ATTACK");
        var attackContext = attack.GetContext(Owner);
        var nate = Challenge.GetEntity("Nate");
        var tlob = Challenge.GetEntity("Tlob");

        if (TutorialScript.UseTutorialAttack)
        {            
            if (nate.IsAlive)
            {
                attackContext.AddTarget(nate);
            }
            else
            {
                // Returning here keeps a context with no target from reaching ExecuteContext.
                Owner.EndTurn();
                return;
            }
            

            Challenge.ExecuteContext(attackContext);
        }
        else
        {        
            // Random.value lies in [0, 1], so the default of 0.25 prefers Tlob on about a quarter
            // of turns. A roll of 0.2 prefers Tlob and a roll of 0.7 prefers Nate. A setting of 1
            // always prefers Tlob.
            var randomAttackTargetTlob = Random.value <= ChanceToAttackTlobOutsideOfTutorial;

            //if chance is outside of 25%, it will attack nate. if not attack tlob
            if (randomAttackTargetTlob)
            {
                if (tlob.IsAlive)
                {
                    attackContext.AddTarget(tlob);
                }
                else if (nate.IsAlive)
                {
                    attackContext.AddTarget(nate);
                }
                else
                {
                    Owner.EndTurn();
                    return;
                }
            }
            else
            {
                if (nate.IsAlive)
                {
                    attackContext.AddTarget(nate);
                }
                else if (tlob.IsAlive)
                {
                    attackContext.AddTarget(tlob);
                }
                else
                {
                    Owner.EndTurn();
                    return;
                }
            }

            Challenge.ExecuteContext(attackContext);
        }   
    }
}
