/*
 * Fills the level-up panel with a character's name, level and three stats, each shown as the prior
 * value plus the gain.
 */
using UnityEngine;

public class ChallengeLevelUpScreen : MonoBehaviour
{
		public UILabel NameLabel;
		public UILabel LevelLabel;
		public UIStarLabelGained Strength;
		public UIStarLabelGained Speed;
		public UIStarLabelGained Intelligence;
	
		public void DisplayLevelUp (string pName, int level, int curStrength, int gainedStrength, int curSpeed, int gainedSpeed, int curIntelligence, int gainedIntelligence)
		{
				NameLabel.text = pName + " Level Up!";
				LevelLabel.text = "Level " + level;
				// The prior value is current minus gained; for example, strength 12 with 2 gained
				// shows 10 plus 2.
				Strength.SetValue (curStrength - gainedStrength, gainedStrength);
				Speed.SetValue (curSpeed - gainedSpeed, gainedSpeed);
				Intelligence.SetValue (curIntelligence - gainedIntelligence, gainedIntelligence);
		}

		public void DisplayLevelUp (CharacterChallengeSuccessData data)
		{
				this.DisplayLevelUp (data.Name, data.Level, data.Strength, data.StrengthGained, data.Speed, data.SpeedGained, data.Intelligence, data.IntelligenceGained);
				// Only this overload activates the panel.
				gameObject.SetActive (true);
		}
}
