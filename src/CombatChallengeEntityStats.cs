using UnityEngine;

[System.Serializable]
public class CombatChallengeEntityStats{

    public int Strength;
    public int Defense;
    public int Agility;
    public int Intellect;

    //Combat modifiers which we probably want to tune another way, could be seen as stats aswell,
    //as per difficulty
    public float BaseCritChance;
    public float BaseEvadeChance;

    public void Load(PlayerCharacter pc) {
        Strength = pc.CombatChallengeData.Strength;
        Defense = pc.CombatChallengeData.Defense;
        Agility = pc.CombatChallengeData.Agility;
        Intellect = pc.CombatChallengeData.Intellect;
    }

    public void Save(PlayerCharacter pc) {
        pc.CombatChallengeData.Strength = Strength;
        pc.CombatChallengeData.Defense = Defense;
        pc.CombatChallengeData.Agility = Agility;
        pc.CombatChallengeData.Intellect = Intellect;
    }
}
