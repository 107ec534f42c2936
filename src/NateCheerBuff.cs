/*
 * Cheer buff lasting three owner turns. It adds 10 Strength and 5 Defense when first applied and
 * takes the same amounts away when removed.
 */
using UnityEngine;

public class NateCheerBuff : BaseBuff
{
	private int duration;

	public override int Duration {
		get {
			return 3;
		}
	}

	public override void Applied(CombatChallengeEntity to , CombatChallengeEntity by) {
		base.Applied(to, by);
		to.CombatStats.Stats.Strength += 10;
		to.CombatStats.Stats.Defense += 5;
	}

	protected override void Removed() {
		base.Removed();
		AppliedTo.CombatStats.Stats.Strength -= 10;
		AppliedTo.CombatStats.Stats.Defense -= 5;
	}
	
	public void SetDurationLeft(int d) {
		duration = d;
		currentDuration = d;
	}
}
