using UnityEngine;

[AddComponentMenu("Systems/Challenge/Entity Extensions/Combat Data")]
public class CombatChallengeEntityCombatData : MonoBehaviour {
    public int Hitpoints;
    public int MaxHitpoints;

    public CombatChallengeEntity Owner;

    public bool IsAlive {
        get {
            return Hitpoints > 0;
        }
    }

    public float HealthPercentage {
        get {
            // Divides by MaxHitpoints, so a zero maximum gives infinity or NaN.
            return (float)Hitpoints / (float)MaxHitpoints;
        }
    }

    public CombatChallengeEntityStats Stats;
    public CombatChallengeEntityWeapon Weapon;

    void Awake() {
        Owner = GetComponent<CombatChallengeEntity>();
    }

    public virtual int TakeDamage(CombatChallengeEntity by, int amount) {
		// Defense 10 gives 0.3 reduction, so 20 damage becomes (int)(0.7 * 20) = 14. The reduction
		// stops at 1, so defense above 33 takes no damage.
		int reducedAmount = (int) (( 1 - Mathf.Clamp01 (CalculateDamageReduction ()) ) * amount); 
		Debug.Log ("Took " + reducedAmount + " damage - reduced from " + amount); 
		Hitpoints -= reducedAmount; 
		if (Hitpoints <= 0) {
			Hitpoints = 0;
		}
		return reducedAmount;
    }

    public virtual void Heal(CombatChallengeEntity by, int amount) {
        // Kept within 0 and MaxHitpoints; the message reports the requested amount, not the amount
        // actually restored.
        Hitpoints = Mathf.Clamp(Hitpoints + amount, 0, MaxHitpoints);
        Debug.Log("Healed for " + amount);
        EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_ENTITYDAMAGED, new object[] { Owner, by, amount });
    }
       
    public virtual int CalculateDamage() {

        // Holding right shift or right control overrides the formula with a fixed damage value.
        if (Input.GetKey(KeyCode.RightShift)) {
            return 1000;
        }

        if (Input.GetKey(KeyCode.RightControl)) {
            return 5;
        }

        return DamageFormula(this);
    }

    public virtual float CalculateDamageReduction() {
		return DefenseFormula(this);
    }

    public virtual float CalculateCritChance() {
        return CritChanceFormula(this);
    }

    public virtual float CalculateEvadeChance() {
        return EvadeChanceFormula(this);
    }

    #region Combat Formulas
    //Combat Formulas
    /// <summary>
    /// Gets the damage value from the given combat stats
    /// </summary>
    /// <returns>The damage.</returns>
    /// <param name="data">Combat data.</param>
    private static int DamageFormula(CombatChallengeEntityCombatData data) {        
        // Strength 5 with weapon damage 3 gives 13.
        return data.Stats.Strength * 2 + data.Weapon.WeaponDamage;
    }

    /// <summary>
    /// Gets the damage reduction value from the given combat stats
    /// </summary>
    /// <returns>The damage reduction.</returns>
    /// <param name="data">Combat data.</param>
    private static float DefenseFormula(CombatChallengeEntityCombatData data) {      
        return (data.Stats.Defense / 25f) * 0.75f;
    }

    /// <summary>
    /// Gets the critical chance value from the given combat stats
    /// </summary>
    /// <returns>The critical chance.</returns>
    /// <param name="data">Combat data.</param>
    private static float CritChanceFormula(CombatChallengeEntityCombatData data) {
        return data.Stats.BaseCritChance;
    }

    /// <summary>
    /// Gets the evade chance value from the given combat stats
    /// </summary>
    /// <returns>The evade chance.</returns>
    /// <param name="data">Combat data.</param>
    private static float EvadeChanceFormula(CombatChallengeEntityCombatData data) {
        // Base 0.05 with agility 10 gives 0.05 + 0.18 = 0.23.
        return data.Stats.BaseEvadeChance + (data.Stats.Agility / 25f) * 0.45f;
    }
    #endregion

    #region Character Saving / Loading
    public void Load(PlayerCharacter playerCharacter) {
        // Loads the four core stats only; crit and evade bases keep their scene values.
        Stats.Load(playerCharacter);

        Hitpoints = playerCharacter.Hitpoints;
        MaxHitpoints = playerCharacter.MaxHitpoints;
    }

    public void Save(PlayerCharacter playerCharacter) {
        Stats.Save(playerCharacter);

        playerCharacter.Hitpoints = Hitpoints;
        playerCharacter.MaxHitpoints = MaxHitpoints;

    }

    #endregion

}
