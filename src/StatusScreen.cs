/*
 * Fills the status menu for the selected character when MenuScreen decides a redraw is needed. The
 * portrait and description come from local arrays indexed by NameToNr. Level, remaining
 * experience, stat stars and trait values come from the PlayerCharacter of that name in
 * PlayerTeam. Trait rows follow the character's trait list in PlayerCharacterData, and rows past
 * its end are blank.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusScreen : MenuScreen
{
  public StatusTab initialTab;
  public UISprite playerPortrait;
  public UILabel playerName;
  public UILabel playerDescription;
  public UILabel playerLevel;
  public UILabel xpToNext;

  public UILabel statEvade;
  public UILabel statArmor;
  public UILabel statCrit;

  public UISprite[] starsSTR;
  public UISprite[] starsSPD;
  public UISprite[] starsINT;
  public UISprite[] starsSTRPage;

  public UIStarLabel StrengthStars;
  public UIStarLabel SpeedStars;
  public UIStarLabel IntelligenceStars;
  public UIStarLabel ArmorStars;

  public UILabel ptName;
  public UILabel[] ptTrait;
  public UILabel[] ptTraitValue;

  /// <summary>
  /// Index order must match NameToNr: Nate, Tlob, Mya, K-Ken.
  /// </summary>
  private readonly string[] description = { "The Light Apprentice is a noble warrior that had his dreams of becoming a Light Knight shattered by the Great War. He's quick at making decisions, but they often lead him into trouble.",
                                            "Born a blueling - an alien ethnicity from planet Blue - Tlob is a wizard specialized in black and white magic.",
                                            "An explosive girl, Mya was raised as a princess, but she also earned fierce battle skills through hard training. It's easy to see why she is the Fire Apprentice.",
                                            "A reticent, wise guy that stopped aging when he mysteriously got a curse that turns him into a monster. He has seen enough to lose faith in humanity, but under that coat rests a warm heart."};

  /// <summary>
  /// Same order as the descriptions and NameToNr.
  /// </summary>
  private readonly string[] portrait_icon = { "portrait_nate", "portrait_tlob", "portrait_mya", "portrait_k-ken" };

  public override void ChangeGUI()
  {
    base.ChangeGUI();
    // Opens the initial tab the first time, while no tab is active yet.
    if (StatusTab.activeTab == null)
    {
      initialTab.ActivateMe();
    }
    // A name outside the four gives -1 from NameToNr, and indexing with it throws.
    playerPortrait.spriteName = portrait_icon[NameToNr(playerSelected)];
    playerPortrait.MakePixelPerfect();

    PlayerCharacter playerChar = PlayerTeam.Instance.GetCharacter(playerSelected);
    playerName.text = playerSelected;
    playerDescription.text = description[NameToNr(playerSelected)];
		playerLevel.text = playerChar.Level.ToString();

    // Remaining experience, e.g. 120 needed with 45 gathered shows 75.
    xpToNext.text = (playerChar.xpToNextLvl - playerChar.CurrentXp).ToString();

    // Each stat is drawn as stars at five points per star.
    StrengthStars.SetValue(playerChar.CombatChallengeData.Strength);
    SpeedStars.SetValue(playerChar.CombatChallengeData.Agility);
    IntelligenceStars.SetValue(playerChar.CombatChallengeData.Intellect);
    ArmorStars.SetValue(playerChar.CombatChallengeData.Defense);

    ptName.text = playerSelected;
    for (int i = 0; i < ptTrait.Length; ++i)
    {
      // Trait names come from the table for this character's number, so traits with no points in
      // myTraits show 0.
      List<string> traits = PlayerCharacterData.characterTraits[PlayerCharacterData.GetNumberFromName(playerSelected)];
      if (i < traits.Count)
      {
        ptTrait[i].text = traits[i];
        if (playerChar.myTraits.ContainsKey(traits[i]))
        {
          ptTraitValue[i].text = playerChar.myTraits[traits[i]].ToString();
        }
        else
        {
          ptTraitValue[i].text = "0";
        }
      }
      else
      {
        // Rows beyond the character's trait count are blanked.
        ptTrait[i].text = string.Empty;
        ptTraitValue[i].text = string.Empty;
      }
    }
  }

  int NameToNr(string characterName)
  {
    switch (characterName)
    {
      case "Nate":
        return 0;
      case "Tlob":
        return 1;
      case "Mya":
        return 2;
      case "K-Ken":
        return 3;
    }
    // Returns -1 for any other name.
    return -1;
  }
}
