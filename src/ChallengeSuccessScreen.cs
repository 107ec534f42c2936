/*
 * Holds the per-character result record and animates the success screen's experience bars. Each
 * record is routed by name to one of two character widgets. A coroutine per character then fills
 * its bar, wrapping once for each level gained.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterChallengeSuccessData
{
		public string Name;
		public int Level;
		public int Strength;
		public int StrengthGained;
		public int Speed;
		public int SpeedGained;
		public int Intelligence;
		public int IntelligenceGained;
		public float StartExperiencePercent;
		public float EndExperiencePercent;
		public int LevelsGained;
}


public class ChallengeSuccessScreen : MonoBehaviour
{
		public UILabel ExperienceGainedLabel;
		public ChallengeSuccessCharacter Nate;
		public ChallengeSuccessCharacter Tlob;
		/// <summary>
		/// Records with any other name are ignored.
		/// </summary>
		public void DisplayNewExperience (List<CharacterChallengeSuccessData> data)
		{
				foreach (CharacterChallengeSuccessData charData in data) {
						if (charData.Name == "Nate") {
								GiveExperience (Nate, charData.StartExperiencePercent, charData.LevelsGained, charData.EndExperiencePercent);
						}
						if (charData.Name == "Tlob") {
								GiveExperience (Tlob, charData.StartExperiencePercent, charData.LevelsGained, charData.EndExperiencePercent);
						}
				}
		}
		
		public void GiveExperience (ChallengeSuccessCharacter c, float startPercent, int completeCount, float endPercent)
		{
				StartCoroutine (UpdateBar (c, startPercent, completeCount, endPercent));
		}
		
		/// <summary>
		/// The fill rises at 1 per second, advanced once per end of frame. With levels gained, the
		/// bar fills to full and restarts at zero for each further level, stopping at the end
		/// percent on the last pass. Example: start 0.6, one level, end 0.2 fills from 0.6 to 1,
		/// then from 0 to 0.2.
		/// </summary>
		IEnumerator UpdateBar (ChallengeSuccessCharacter c, float startPercent, int completeCount, float endPercent)
		{
				c.Bar.fillAmount = startPercent;
				for (int i=0; i <= completeCount; i++) {
						if (i != 0) {
								c.Bar.fillAmount = 0;
						}
						float targetPercent = 1f;
						if (completeCount == 0 || i == completeCount) {
								targetPercent = endPercent;
						}
						while (true) {
								yield return new WaitForEndOfFrame ();
								c.Bar.fillAmount = c.Bar.fillAmount + (1 * Time.deltaTime);
								if (c.Bar.fillAmount >= targetPercent) {
										// Clamps the overshoot left by the last frame step.
										c.Bar.fillAmount = targetPercent;
										break;
								}
						}
				}
		}

		public void updateTrailAlpha (float val, ChallengeSuccessCharacter c)
		{
				c.Bar.fillAmount = val;
		}
}
[System.Serializable]
public class ChallengeSuccessCharacter
{
		public UILabel NameLabel;
		public UIFilledSprite Bar;
	
		public void Reset ()
		{
				Bar.fillAmount = 0;
		}
}
