/*
 * Base class for combat entity behaviours: it caches the sibling CombatChallengeEntity as Owner
 * and offers empty attack-animation hooks.
 */
using UnityEngine;

public class CombatChallengeEntityType : MonoBehaviour
{
	void Awake () {
		Owner = GetComponent<CombatChallengeEntity>();
	}
	protected CombatChallengeEntity Owner { get ; set; }
	public virtual void BegunAttackAnimation () {
		
	}
	public virtual void EndedAttackAnimation () {
		
	}
}
