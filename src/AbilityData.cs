/*
 * Returns the first Ability component on this object whose ID matches, or null.
 */
using UnityEngine;
using System;

public class AbilityData : InstancedMonoBehaviour<AbilityData> {

    public Ability GetAbility(string id) {
        return Array.Find(GetComponents<Ability>(), (x) => x.ID == id);
    }
}
