/*
 * Runs the end-of-challenge reward sequence. GiveExperience adds XP to every party member and
 * records each one's level, stats and bar percentages before and after. It then opens the success
 * screen with that list. The continue handlers walk the list as a queue, showing one level-up
 * screen for each character that gained a level, and call the stored finished callback once no
 * such entries remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeSuccessHandler : InstancedMonoBehaviour <ChallengeSuccessHandler>
{
		public List<CharacterChallengeSuccessData> ExperienceGains = new List<CharacterChallengeSuccessData> ();
		public ChallengeSuccessScreen SuccessScreen;
		public ChallengeLevelUpScreen LevelUpScreen;
		private System.Action finished;
	
		void Awake ()
		{
				// Both screens start hidden until Display runs or a level-up has to be shown.
				SuccessScreen.gameObject.SetActive (false);
				LevelUpScreen.gameObject.SetActive (false);
		}
	
		public void AddInfo (CharacterChallengeSuccessData data)
		{
				ExperienceGains.Add (data);
		}
	
		public void Display ()
		{	
				SuccessScreen.gameObject.SetActive (true);
				SuccessScreen.DisplayNewExperience (ExperienceGains);
		}
	
		/// <summary>
		/// Hides the success screen and completes at once if nobody levelled up; otherwise the
		/// first level-up screen is now showing.
		/// </summary>
		void SuccessContinueBtn ()
		{
				SuccessScreen.gameObject.SetActive (false);
				if (DisplayLevelUpScreen ()) {
						ExperienceGains.Clear ();
						if (finished != null) {
								finished ();
						}
				}
		}

		/// <summary>
		/// Removes entries from the front until it finds one with a level gained, discarding the
		/// ones it passes. It returns false after showing that entry's screen, or true once the
		/// list runs out. Example: [no level, level, no level] shows the second entry; the next
		/// call discards the third and returns true.
		/// </summary>
		bool DisplayLevelUpScreen ()
		{
				CharacterChallengeSuccessData levelUp = null;
				while (ExperienceGains.Count > 0) {
						levelUp = ExperienceGains [0];
						ExperienceGains.RemoveAt (0);
						if (levelUp.LevelsGained >= 1) {
								break;
						}
				}
				if (levelUp != null && levelUp.LevelsGained >= 1) {
						Debug.Log ("Displaying level up screen for " + levelUp.Name + " levels gained: " + levelUp.LevelsGained + " to " + levelUp.Level + " " + levelUp.Strength + " " + levelUp.StrengthGained);
						LevelUpScreen.DisplayLevelUp (levelUp);
				} else {
						return true;
				}
				return false;
		}
	
		/// <summary>
		/// Each press shows the next pending level-up. The panel closes once none are left.
		/// </summary>
		void LevelUpContinueBtn ()
		{
				bool doneDisplaying = DisplayLevelUpScreen ();
				if (doneDisplaying) {
						LevelUpScreen.gameObject.SetActive (false);
						if (finished != null) {
								ExperienceGains.Clear ();
								finished ();
						}
				}
		}

		public void GiveExperience (int amount, System.Action finished = null)
		{
				// A new call replaces any earlier callback.
				this.finished = finished;
				// The bracketed hex codes are inline NGUI colour tags for the label text.
				SuccessScreen.ExperienceGainedLabel.text = "[00FF00]" + amount + "[FFD000] Experience Gained!";
				PlayerCharacter[] chars = PlayerTeam.Instance.GetAllCharacters ();
				foreach (PlayerCharacter c in chars) {
						float startPercent = c.ExperiencePercent;
						int startingLevel = c.Level;
						int startStrength = c.CombatChallengeData.Strength;
						int startAgility = c.CombatChallengeData.Agility;
						int startIntelect = c.CombatChallengeData.Intellect;
						// Level and stats are read again after this line, and the differences from
						// the saved values become the recorded gains.
						c.CurrentXp += amount;
						int levelsGained = c.Level - startingLevel;

						float endPercent = c.ExperiencePercent;
						Debug.Log ("End Percent: " + endPercent);
						CharacterChallengeSuccessData charData = new CharacterChallengeSuccessData ();
						charData.StartExperiencePercent = startPercent;
						charData.EndExperiencePercent = endPercent;
						Debug.Log (c.Name + " went from level " + startingLevel + " to " + c.Level + " str: " + c.CombatChallengeData.Strength);
						charData.LevelsGained = levelsGained;
						charData.Level = c.Level;
						charData.Strength = c.CombatChallengeData.Strength;
						charData.StrengthGained = (charData.Strength - startStrength);
						charData.Speed = c.CombatChallengeData.Agility;
						charData.SpeedGained = (charData.Speed - startAgility);
						charData.Intelligence = c.CombatChallengeData.Intellect;
						charData.IntelligenceGained = (charData.Intelligence - startIntelect);
						charData.Name = c.Name;
						AddInfo (charData);
				}
				Display ();
		}
		
}
