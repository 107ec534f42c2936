/*
 * When an attack animation begins, sets the eye material at MaterialIndex to texture offset
 * AttackOffset. When the attack ends, sets it back to IdleOffset.
 */
using UnityEngine;

public class CombatEntitySlime : CombatChallengeEntityType 
{
	public Vector2 IdleOffset;
	public Vector2 AttackOffset;

	public Renderer Eye;
	public int MaterialIndex;

	public override void BegunAttackAnimation ()
	{
		base.BegunAttackAnimation ();
		Eye.materials[MaterialIndex].mainTextureOffset = AttackOffset;
	}
	
	public override void EndedAttackAnimation ()
	{
		base.EndedAttackAnimation ();
		Eye.materials[MaterialIndex].mainTextureOffset = IdleOffset;
	}
}
