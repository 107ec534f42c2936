/*
 * Holds a character's level, hit points, combat stats, experience and trait points. Stats come
 * from PlayerCharacterData tables indexed by the character's number and by level minus one.
 * LevelUp applies those table values. When the level rises, it also adds each positive increase to
 * this character's entry in LevelUpScreen.levelUpDifferences. Setting CurrentXp to the threshold
 * or beyond calls LevelUp and sends a level-up message carrying the new level.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{

  public string Name;
  public CombatChallengeEntityStats CombatChallengeData;

  public int Hitpoints;
  public int MaxHitpoints;
  public int StartingLevel = 1;
  public int Level;

  /// <summary>
  /// The experience gathered towards the next level.
  /// </summary>
  private int currentXp = 0;
  /// <summary>
  /// Gets or sets the current xp. If exceeding than the next level, levels up.
  /// </summary>
  /// <value>The current xp.</value>
  public int CurrentXp
  {
    get { return currentXp; }
    set
    {
      Debug.Log(Name + " Gained  " + value + " - need " + xpToNextLvl);
      // Only one level is gained per assignment: with 100 needed and 250 set, currentXp becomes
      // 150 and Level rises by one, even if 150 reaches the next threshold.
      if (value >= xpToNextLvl)
      {
        currentXp = value - xpToNextLvl;
        LevelUp(Level + 1);
        Debug.Log(Name + " Level up to " + Level + " new percent: " + ExperiencePercent);
        EventMessageSystem.MessageEventEventCustomEvent.Send(
          CombatGUI.MSG_PLAYERLEVELUP,
          Level);
      }
      else
      {
        currentXp = value;
      }
    }
  }

  /// <summary>
  /// Level 1 reads index 0, so the table needs an entry for every reachable level.
  /// </summary>
  public int xpToNextLvl { get { return PlayerCharacterData.playerNextXp[Level - 1]; } }

  /// <summary>
  /// Fraction toward the next level, e.g. 30 of 120 gives 0.25.
  /// </summary>
  public float ExperiencePercent { get { return (float)currentXp / (float)xpToNextLvl; } }


  /// <summary>
  /// Raised by one on every LevelUp call, whichever branch runs.
  /// </summary>
  public int traitPoints = 0;

  /// <summary>
  /// The traits of the character
  /// </summary>
  public Dictionary<string, int> myTraits = new Dictionary<string, int>();

  // Use this for initialization
  void Awake()
  {
    // Applies the table stats for the starting level; a Level left at 0 takes the upward branch and
    // records those stats as a gain.
    LevelUp(StartingLevel);
  }

  public void AddPointToTrait(string _traitName)
  {
    // The first point in a trait creates its entry with value 1.
    if (myTraits.ContainsKey(_traitName))
    {
      myTraits[_traitName]++;
    }
    else
    {
      myTraits.Add(_traitName, 1);
    }
  }

  public void LevelUp(int newLevel)
  {
    // A higher level records stat gains; an equal or lower level only reapplies the table values.
    if (newLevel > Level)
    {
      Level = newLevel;

      int playerNumber = PlayerCharacterData.GetNumberFromName(Name);

      // Entries accumulate, so a second level-up adds onto the existing values instead of
      // replacing them.
      if (!LevelUpScreen.levelUpDifferences.ContainsKey(this))
      {
        LevelUpScreen.levelUpDifferences.Add(this, new Dictionary<string, int>());
      }

      Dictionary<string, int> differences = LevelUpScreen.levelUpDifferences[this];

      // Gain is new minus old: an old max of 40 and a table value of 52 add 12 under "HP".
      int difference = -MaxHitpoints;
      MaxHitpoints = PlayerCharacterData.playerMaxHp[playerNumber][Level - 1];
      // Levelling refills current hit points to the new maximum.
      Hitpoints = MaxHitpoints;
      difference += MaxHitpoints;
      // Only increases are recorded; a stat that stays the same or drops adds nothing.
      if (difference > 0)
      {
        if (differences.ContainsKey("HP"))
        {
          differences["HP"] += difference;
        }
        else
        {
          differences.Add("HP", difference);
        }
      }

      difference = -CombatChallengeData.Strength;
      CombatChallengeData.Strength = PlayerCharacterData.playerStr[playerNumber][Level - 1];
      difference += CombatChallengeData.Strength;
      if (difference > 0)
      {
        if (differences.ContainsKey("STR"))
        {
          differences["STR"] += difference;
        }
        else
        {
          differences.Add("STR", difference);
        }
      }

      difference = -CombatChallengeData.Agility;
      CombatChallengeData.Agility = PlayerCharacterData.playerSpd[playerNumber][Level - 1];
      difference += CombatChallengeData.Agility;
      if (difference > 0)
      {
        if (differences.ContainsKey("SPD"))
        {
          differences["SPD"] += difference;
        }
        else
        {
          differences.Add("SPD", difference);
        }
      }

      difference = -CombatChallengeData.Intellect;
      CombatChallengeData.Intellect = PlayerCharacterData.playerInt[playerNumber][Level - 1];
      difference += CombatChallengeData.Intellect;
      if (difference > 0)
      {
        if (differences.ContainsKey("INT"))
        {
          differences["INT"] += difference;
        }
        else
        {
          differences.Add("INT", difference);
        }
      }

      // This difference is always 1, so each rise adds one to "TP".
      difference = -traitPoints;
      traitPoints++;
      difference += traitPoints;
      if (difference > 0)
      {
        if (differences.ContainsKey("TP"))
        {
          differences["TP"] += difference;
        }
        else
        {
          differences.Add("TP", difference);
        }
      }
    }
    else
    {
      // Same table lookups as above but without recording differences, so a lower level can reduce
      // stats.
      Level = newLevel;

      int playerNumber = PlayerCharacterData.GetNumberFromName(Name);

      MaxHitpoints = PlayerCharacterData.playerMaxHp[playerNumber][Level - 1];
      Hitpoints = MaxHitpoints;

      CombatChallengeData.Strength = PlayerCharacterData.playerStr[playerNumber][Level - 1];
      CombatChallengeData.Agility = PlayerCharacterData.playerSpd[playerNumber][Level - 1];
      CombatChallengeData.Intellect = PlayerCharacterData.playerInt[playerNumber][Level - 1];

      // Trait points grow here too, even when the level drops or stays the same.
      traitPoints++;
    }
  }
}
