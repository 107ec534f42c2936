/*
 * Plays a fighter's named clips through the RUNNING, SPELL and HIT sound managers. It picks attack
 * and hit clips at random and skips empty lists or out-of-range indexes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Systems/Challenge/Entity Extensions/Sound Data")]
public class CombatChallengeEntitySoundData : MonoBehaviour {

    public string RunningSound;
    public List<String> AttackSounds; // Sound played at zero damage index, should be at the least point of damage of the animation
    public List<String> HitSounds;

    public void PlayRunningSound() {
        // An empty name plays nothing.
        if (RunningSound == String.Empty) return;
        SoundManager.Instance.GetManager("RUNNING").PlayClip(RunningSound);
    }

    public void StopRunningSound() {

        SoundManager.Instance.GetManager("RUNNING").Stop();
    }

    public void PlayAttackSound(int index) {
        // An index past the end of the list plays nothing.
        if (index >= AttackSounds.Count) return;
        SoundManager.Instance.GetManager("SPELL").PlayClip(AttackSounds[index]);
    }

    public void PlayRandomAttackSound() {
        if (AttackSounds.Count == 0) return;
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1.
        var clipName = AttackSounds[UnityEngine.Random.Range(0, AttackSounds.Count)];
        SoundManager.Instance.GetManager("SPELL").PlayClip(clipName);
    }

    public void PlayRandomHitSound() {
        if (HitSounds.Count == 0) return;
        var clipName = HitSounds[UnityEngine.Random.Range(0, HitSounds.Count)];
        SoundManager.Instance.GetManager("HIT").PlayClip(clipName,0.5f);
    }
}
