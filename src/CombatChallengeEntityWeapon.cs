/*
 * Serializable weapon data; DamageFormula adds WeaponDamage to twice Strength.
 */
using UnityEngine;

[System.Serializable]
public class CombatChallengeEntityWeapon  {

    public int WeaponDamage;    
}
