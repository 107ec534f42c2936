/*
 * One fighter in a CombatChallenge. It holds its side, its AI and its combat data. Incoming damage
 * passes through its buffs, then its combat data, and the final amount goes to the challenge
 * through OnDamaged. It also wraps movement, animation and sound. Initialize must run first so
 * that CombatStats and the challenge reference exist, and Update slides the object toward the
 * point given to MoveToPoint.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Systems/Challenge/Entity")]
public class CombatChallengeEntity : MonoBehaviour {

    public enum AnimationType {
        Swing,
        Cast
    }

    /// <summary>
    /// True puts the fighter on the side the player must defeat. This is separate from AI, so a
    /// player-side fighter may still have an AI component.
    /// </summary>
    public bool IsAI = true;
    public string Name;

    public int Level;

    public CombatChallengeAI AI;
    public List<string> Abilities;

    public MinimumStunLevel MinimumStunLevel;

    public Animation Animation;

    /// <summary>
    /// Set by CombatChallenge at start. It is called after each hit with the damaged fighter, the
    /// attacker and the final amount.
    /// </summary>
    public Action<CombatChallengeEntity, CombatChallengeEntity, int> OnDamaged;

    public CombatChallengeEntityCombatData CombatStats;
    public bool IsDefending;
    public bool IsStunned;

    /// <summary>
    /// Called by CombatChallenge at start. It caches CombatStats, removes leftover buff components
    /// from last to first, loads party stats when Name matches a party character, and then
    /// initializes the AI.
    /// </summary>
    public void Initialize(CombatChallenge challenge) {
        CombatStats = GetComponent<CombatChallengeEntityCombatData>();
        Challenge = challenge;
        var buffs = GetComponents<BaseBuff>();
        for (var i = buffs.Length - 1; i >= 0; i--) {
            buffs[i].Remove();
        }

        LoadCharacterStats();

        if (AI) { AI.Initialize(this, challenge); }
    }

    /// <summary>
    /// Copies stats and hitpoints from the party character with the same Name, if there is one.
    /// </summary>
    void LoadCharacterStats() {
        var data = PlayerTeam.Instance.GetCharacter(Name);
        if (data != null) {
            CombatStats.Load(data);

        }
    }
    void SaveCharacterStats() {
        var data = PlayerTeam.Instance.GetCharacter(Name);
        if (data != null) {
            CombatStats.Save(data);
        }
    }

    protected CombatChallenge Challenge { get; set; }

    public void UseAbility(Ability a, AbilityContext context, Action<AbilityContext> onFinished) {
        a.Cast(context, onFinished);
    }




    /// <summary>
    /// A fighter with no combat data counts as alive.
    /// </summary>
    public bool IsAlive {
        get {
            return CombatStats == null || CombatStats.IsAlive;
        }
    }

    /// <summary>
    /// Vector3.zero means no target, so a point at the world origin is never moved to. The target
    /// is kept after arrival.
    /// </summary>
    private Vector3 targetPoint = Vector3.zero;
    public float MovementSpeed = 5;
    public void MoveToPoint(Vector3 point, float movementSpeed) {
        targetPoint = point;
        MovementSpeed = movementSpeed;

    }

    /// <summary>
    /// Moves MovementSpeed units per second and lands exactly when less than one frame's step
    /// remains. At speed 5 and 0.02 s per frame the step is 0.1, so with 0.06 left it moves 0.06.
    /// </summary>
    void Update() {
        if (targetPoint != Vector3.zero) {
            //Translate towards our target with speed
            var diff = targetPoint - transform.position;
            float distRemaining = diff.magnitude;
            diff.Normalize();

            if(distRemaining < Time.deltaTime*MovementSpeed) {
                transform.position += diff * distRemaining;
            } else {
                transform.position += diff * MovementSpeed * Time.deltaTime;
            }

        }
    }

    public void LookAtPoint(Vector3 point) {
        transform.LookAt(point);
    }

    public List<BaseBuff> GetBuffs() {
        return new List<BaseBuff>(GetComponents<BaseBuff>());
    }

    /// <summary>
    /// Starts off the entities turn
    /// </summary>
    public virtual void StartOfTurn() {
        // Defending lasts until the fighter's own next turn starts.
        if (IsDefending) {

            IsDefending = false;
        }
        PlayIdleAnimation(false, 0.1f);

		// Each buff is told that its owner's turn has started.
		foreach (var buff in GetBuffs()) {
            buff.OwnerStartOfTurn();
        }
    }


    /// <summary>
    /// Each buff may change the amount in turn, seeing the result of the buff before it; then the
    /// combat data applies defense and lowers hitpoints. Player-side fighters gain one spirit per
    /// hit whatever the amount.
    /// </summary>
    public virtual void TakeDamage(CombatChallengeEntity by, int amount) {
        foreach (var buff in GetBuffs()) {
            amount = buff.OwnerAttacked(by, amount);
        }

        if (CombatStats != null) {
            amount = CombatStats.TakeDamage(by, amount);
        }

        PlayHitSound ();

		if (!IsAI) {
			PlayerInventory.Instance.GainSpirit (1);
		} 
        if (OnDamaged != null) {
            OnDamaged(this, by, amount);
        }

    }

    /// <summary>
    /// Within 0.05 units of the target. With no target set, this measures the distance to the
    /// origin.
    /// </summary>
    public bool IsAtTarget {
        get {
            return Vector3.Magnitude(targetPoint - transform.position) <= 0.05f;
        }
    }


    //Signed angle between vectors
    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis) {
        // Project A and B onto the plane orthogonal target axis
        dirA = dirA - Vector3.Project(dirA, axis);
        // Example for the whole method: with A forward, B right and the axis up, the result is
        // +90; swapping A and B gives -90.
        dirB = dirB - Vector3.Project(dirB, axis);

        // Find (positive) angle between A and B
        float angle = Vector3.Angle(dirA, dirB);

        // Return angle multiplied with 1 or -1
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }



    /// <summary>
    /// A LightHit already playing is rewound and stopped so the hit restarts from its beginning.
    /// Idle, or the defensive stance, is queued behind it with a 0.1 s crossfade.
    /// </summary>
    public void PlayDamageTakenAnimation() {
        if (Animation.IsPlaying("LightHit")) {
            Animation.Rewind();
            Animation.Stop();
        }

        Animation.Play("LightHit", PlayMode.StopAll);
        PlayIdleAnimation(true, 0.1f);


    }

    public void PlayDeathAnimation() {
        Animation.CrossFade("Death", 0.1f, PlayMode.StopAll);
    }

    /// <summary>
    /// Defending fighters idle in DefensiveStance. A positive crossfadeTime crossfades and zero
    /// plays directly; queue waits for the current clip. The defaults give a queued direct play.
    /// </summary>
    public void PlayIdleAnimation(bool queue = true, float crossfadeTime = 0) {
        string animName = (IsDefending) ? "DefensiveStance" : "Idle";
        if (crossfadeTime > 0) {
            if (queue) {
                Animation.CrossFadeQueued(animName, crossfadeTime);
            } else {
                Animation.CrossFade(animName, crossfadeTime);
            }
        } else {
            if (queue) {
                Animation.PlayQueued(animName);
            } else {
                Animation.Play(animName);
            }

        }
    }

    /// <summary>
    /// Makes the same choice as PlayIdleAnimation, but for any clip name.
    /// </summary>
    public void PlayAnimation(string animName, bool queue, float crossfadeTime = 0) {
        Debug.Log("Playing anim: " + animName + " " + queue + " " + crossfadeTime);
        if (crossfadeTime > 0) {
            if (queue) {
                Animation.CrossFadeQueued(animName, crossfadeTime);
            } else {
                Animation.CrossFade(animName, crossfadeTime);
            }
        } else {
            if (queue) {
                Animation.PlayQueued(animName);
            } else {
                Animation.Play(animName);
            }

        }
    }

    /// <summary>
    /// CombatChallenge.EndTurn ignores this unless this fighter is active and its turn is still in
    /// an INIT state.
    /// </summary>
    public void EndTurn() {
        Challenge.EndTurn(this);
    }

    /// <summary>
    /// Falls back to Attack1 when the clip is missing. With only Attack1 and Attack2, an index of 3
    /// gives Attack1.
    /// </summary>
    public string GetComboAnimation(int i) {
        if (Animation["Attack" + i] == null) {
            return "Attack1";
        }
        return "Attack" + i;
    }

    /// <summary>
    /// Forwards to every CombatChallengeEntityType component on this object.
    /// </summary>
    public void BegunAttackAnimation() {
        Array.ForEach(GetComponents<CombatChallengeEntityType>(), x => x.BegunAttackAnimation());
    }

    public void EndedAttackAnimation() {
        Array.ForEach(GetComponents<CombatChallengeEntityType>(), x => x.EndedAttackAnimation());
    }

    #region Sound
    /// <summary>
    /// Each sound method does nothing when the object has no CombatChallengeEntitySoundData.
    /// </summary>
    public void PlayRunningSound() {
        var data = GetComponent<CombatChallengeEntitySoundData>();
        if (data) {
            data.PlayRunningSound();
        }
    }
    public void StopRunningSound() {
        var data = GetComponent<CombatChallengeEntitySoundData>();
        if (data) {
            data.StopRunningSound();
        }
    }
    public void PlayAttackSound(int index) {
        var data = GetComponent<CombatChallengeEntitySoundData>();
        if (data) {
            data.PlayAttackSound(index);
        }
    }
    public void PlayRandomAttackSound() {
        var data = GetComponent<CombatChallengeEntitySoundData>();
        if (data) {
            data.PlayRandomAttackSound();
        }
    }
    public void PlayHitSound() {
        var data = GetComponent<CombatChallengeEntitySoundData>();
        if (data) {
            data.PlayRandomHitSound();
        }
    }



    #endregion


}
