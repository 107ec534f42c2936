/*
 * Initializes the health bar at a given list position for a combat entity; an index outside
 * HealthBars throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class IpadChallengeGUIHealthBarsManager : MonoBehaviour {
    public List<IpadChallengeGUIHealthBar> HealthBars;

    public void InitializeHealthBar(int index, CombatChallengeEntity c) {
        HealthBars[index].Initialize(c);
    }
}
