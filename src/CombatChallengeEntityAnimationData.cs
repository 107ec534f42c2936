/*
 * Stores attack delays by index; any index past the end of the list gives 0 instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Systems/Challenge/Entity Extensions/Animation Data")]
public class CombatChallengeEntityAnimationData : MonoBehaviour {
    public List<float> AttackDelays;
    

    public float GetAttackDelay(int index) {
        if (index >= AttackDelays.Count) {
            return 0f;
        }
        return AttackDelays[index];
    }
}
