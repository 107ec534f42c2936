/*
 * A timed status effect that lives as a component on the affected entity. ApplyBuff adds at most
 * one buff of each type per entity. The owner's turn hook counts turns up and removes the buff
 * once the count reaches Duration, and OwnerAttacked lets a buff change incoming damage.
 */
using UnityEngine;

public class BaseBuff : MonoBehaviour
{
	public CombatChallengeEntity AppliedTo;
	public CombatChallengeEntity AppliedBy;

	protected int currentDuration;

	public virtual string Name {
		get {
			return "DEFAULT BUFF";
		}
	}

	public virtual int Duration {
		get {
			return 10;
		}
	}

	public virtual void Initialize() {
	}

	public virtual void OwnerStartOfTurn() {
		++currentDuration;
		// With a Duration of 3, a fresh buff is removed at the third start of its owner's turn.
		if (currentDuration >= Duration) {
			Remove();
		}
	}

	public virtual int OwnerAttacked(CombatChallengeEntity attackedBy, int amount) {
		return amount;
	}
	
	public virtual void Applied(CombatChallengeEntity to, CombatChallengeEntity by) {
		AppliedTo = to;
		AppliedBy = by;
	}

	public void Remove() {
		Removed();
		Destroy(this);
	}

	protected virtual void Removed() {

	}

	/// <summary>
	/// Only one buff of each type per entity. Reapplying starts its duration again.
	/// </summary>
	public static T ApplyBuff<T>(CombatChallengeEntity to , CombatChallengeEntity by ,out bool applied) where T : BaseBuff {
		var b = to.gameObject.GetComponent<T>();
		if(b == null) {
			b = to.gameObject.AddComponent<T>();
			b.Initialize();
			b.Applied(to, by);
			applied = true;
        } else {
			// Applied is not called again, so effects added in Applied do not stack.
			b.currentDuration = 0;
			applied = false;
		}
		return b;
	}
}
