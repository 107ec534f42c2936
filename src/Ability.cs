/*
 * Describes one use of an ability and runs it. A caller gets a context from Ability.GetContext and
 * adds targets through AddTarget until IsFinished. Execute then looks the ability up by SpellId
 * and starts its CastChain coroutine. A chain ends by calling Finish, which hands the same context
 * to the callback given to Execute.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AbilityContext {

    public AbilityContext(string spellId, CombatChallengeEntity caster, int targetCount) {
        SpellId = spellId;
        TargetCount = targetCount;
        Caster = caster;
    }
	public CombatChallengeEntity Caster;

	public string SpellId { get; set; }
	public int TargetCount { get; set; }
	public Challenge Challenge { get; set; }

	/// <summary>
	/// Optional filter that AddTarget runs; when it is null, every target is accepted.
	/// </summary>
	public Func<AbilityContext, CombatChallengeEntity, bool> TargetValidator;
	
	/// <summary>
	/// True once at least TargetCount targets are held, so a context built with a count of 0 is
	/// finished before any target is added.
	/// </summary>
	public virtual bool IsFinished {
		get {
			if (Targets == null)
				return false;
			return Targets.Count >= TargetCount;
		}
	}

	public bool UsesTurn = true;

	protected List<CombatChallengeEntity> Targets = new List<CombatChallengeEntity>();

	/// <summary>
	/// A rejected target is dropped silently, and duplicates are not checked.
	/// </summary>
	public void AddTarget(CombatChallengeEntity combatChallengeEntity) {
		if (TargetValidator != null && !TargetValidator(this, combatChallengeEntity))
			return;
		Targets.Add(combatChallengeEntity);
	}

	/// <summary>
	/// Resolved by SpellId rather than by the ability that built the context, so a context whose id
	/// was switched is cast by that other ability.
	/// </summary>
	public void Execute(Action<AbilityContext> onFinished = null) {
		AbilityData.Instance.GetAbility(SpellId).Cast(this, onFinished);
	}

	public CombatChallengeEntity GetTarget(int index) {
		return Targets[index];
	}

	public List<CombatChallengeEntity> AllTargets() {
		return Targets;
	}

	public void Reset() {
		Targets.Clear();
	}
}

public abstract class Ability : MonoBehaviour {
    public int spiritCost;
    public string ID;
    public string IconName = "button_round_small";
    public string SpellName;
    public string Description = string.Empty;
    
    /// <summary>
    /// One slot per component, so a second Cast before the first chain finishes replaces the
    /// callback.
    /// </summary>
    private Action<AbilityContext> onFinished;
	public AbilityGroup Group;

	public virtual AbilityContext GetContext(CombatChallengeEntity caster) {
		return new AbilityContext(ID, caster, 1) {
			TargetValidator = ValidateTarget,
		};
	}

	public virtual bool ValidateTarget(AbilityContext context, CombatChallengeEntity target) {
		if (!target.IsAlive)
			return false;
		return context.Caster != target;
	}

	public void Cast(AbilityContext context, Action<AbilityContext> onFinished) {
        this.onFinished = onFinished;
        StartCoroutine(CastChain(context));
	}
	protected abstract IEnumerator CastChain(AbilityContext context);

	/// <summary>
	/// Subclass chains must call this, or the caller's callback never runs.
	/// </summary>
	protected void Finish(AbilityContext context) {
        if (onFinished != null)
            onFinished(context);
	}
}
