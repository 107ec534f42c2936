/*
 * Holds the challenge that owns this component, set once through Initialize, and virtual hooks
 * that do nothing by default, so a subclass overrides only the events it reacts to;
 * ExecutingContext lets every ability through unless overridden.
 */
using UnityEngine;

// Base of the per-challenge scripts: the challenge calls these hooks as the fight goes on.
public class ChallengeScript : MonoBehaviour
{
    private Challenge challenge;

    public Challenge Challenge
    {
        get { return challenge; }
    }

    public void Initialize(Challenge challenge)
    {
        this.challenge = challenge;
    }

    /// <summary>
    /// Returns null before Initialize has run, and throws InvalidCastException if the stored
    /// challenge is not a T.
    /// </summary>
    public T GetChallenge<T>() where T : Challenge
    {
        return (T)challenge;
    }

    public virtual void ChallengeStarted(bool isRestart)
    {
    }

    public virtual void ChallengeFinished(ChallengeOutcome outcome)
    {
    }

    public virtual void AbilitySelected(AbilityContext context)
    {
    }

    public virtual void NewTurn(CombatChallengeEntity activeEntity)
    {
    }

    public virtual void EntityKilled(CombatChallengeEntity e, CombatChallengeEntity by)
    {
    }

    public virtual void EntityDamaged(CombatChallengeEntity e, CombatChallengeEntity by, int amount)
    {
    }

    public virtual void AllAIDead()
    {
    }

    public virtual void AllPlayerDead()
    {
    }

    // Returning false holds the ability back.
    public virtual bool ExecutingContext(AbilityContext context)
    {
        return true;
    }
}
