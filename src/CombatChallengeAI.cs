using UnityEngine;

/// <summary>
/// The basis of all combat challenge AI behavior scripting
/// </summary>
public abstract class CombatChallengeAI : MonoBehaviour
{
    /// <summary>
    /// These are set by Initialize. DoTurn must not run before that.
    /// </summary>
    protected CombatChallengeEntity Owner { get; set; }
    protected CombatChallenge Challenge { get; set; }

    public virtual void Initialize(CombatChallengeEntity owner, CombatChallenge challenge)
    {
        Owner = owner;
        Challenge = challenge;
    }

    /// <summary>
    /// Subclasses either execute an ability context or call Owner.EndTurn, so that the turn moves
    /// on.
    /// </summary>
    public virtual void DoTurn()
    {
    }
}
