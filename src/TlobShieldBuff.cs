/*
 * Shield buff lasting three owner turns; it halves incoming damage with integer division (7
 * becomes 3) and destroys its particle when removed.
 */
using UnityEngine;

public class TlobShieldBuff : BaseBuff
{
	public GameObject ShieldParticle;

	public override int Duration {
		get {
			return 3;
		}
	}

    public override string Name {
        get {
            return "Shield";
        }
    }

	public override int OwnerAttacked(CombatChallengeEntity attackedBy , int amount) {
		return amount / 2;
	}

	protected override void Removed() {
		Destroy(ShieldParticle);
	}
}
