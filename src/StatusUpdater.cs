/*
 * Shows one party member's hit points and three stats as rows of star sprites, redrawn every
 * frame. The index Char selects the character from PlayerTeam. SetStatus fetches it and calls
 * ChangeStats, which turns each stat into up to five stars of five points each.
 */
using UnityEngine;

public class StatusUpdater : MonoBehaviour {
	
	public UILabel[] HitPoints; //Links to the UI (label) Object theres the hitpoints text that changes.
	
	public UISprite[] starsSTR;
	public UISprite[] starsSPD;
	public UISprite[] starsINT;

		
	public int Char;
	
	void Start () {
		
	}
	
	void Update () {
		SetStatus();
	}
	
	/// <summary>
	/// Each star array needs five entries. With Strength 12 there are two "star_5" stars, the
	/// remainder 12 - 10 = 2 gives "star_2" in slot 2, and slots 3 and 4 are hidden; a stat of 0 or
	/// less hides all five.
	/// </summary>
	public void ChangeStats(){
		int k = 0;
		PlayerCharacter character = PlayerTeam.Instance.GetCharacter(NrToName(Char));
		
		// STR
		for (; k < Mathf.FloorToInt((float)character.CombatChallengeData.Strength / 5) && k < 5; k++) {
			starsSTR[k].gameObject.SetActive(true);
			starsSTR[k].spriteName = "star_5";
		}
		// If the loop stopped at the cap, remainder can be 5 or more, but the k < 5 test skips the
		// partial star.
		int remainder = character.CombatChallengeData.Strength - k * 5;
		
		if (k < 5 && remainder > 0) {
			starsSTR[k].gameObject.SetActive(true);
			starsSTR[k].spriteName = "star_" + remainder.ToString();
			k++;
		}
		
		for (; k < 5; k++) {
			starsSTR[k].gameObject.SetActive(false);
		}
		
		
		// SPD
		k = 0;
		for (; k < Mathf.FloorToInt((float)character.CombatChallengeData.Agility / 5) && k < 5; k++) {
			starsSPD[k].gameObject.SetActive(true);
			starsSPD[k].spriteName = "star_5";
		}
		remainder = character.CombatChallengeData.Agility - k * 5;
		
		if (k < 5 && remainder > 0) {
			starsSPD[k].gameObject.SetActive(true);
			starsSPD[k].spriteName = "star_" + remainder.ToString();
			k++;
		}
		for (; k < 5; k++) {
			starsSPD[k].gameObject.SetActive(false);
		}
		
		// INT
		k = 0;
		for (; k < Mathf.FloorToInt((float)character.CombatChallengeData.Intellect / 5) && k < 5; k++) {
			starsINT[k].gameObject.SetActive(true);
			starsINT[k].spriteName = "star_5";
		}
		remainder = character.CombatChallengeData.Intellect- k * 5;
		
		if (k < 5 && remainder > 0) {
			starsINT[k].gameObject.SetActive(true);
			starsINT[k].spriteName = "star_" + remainder.ToString();
			k++;
		}
		for (; k < 5; k++) {
			starsINT[k].gameObject.SetActive(false);
		}
	}
	
	public void SetStatus(){
		// Every pass redraws the same character and writes only HitPoints[Char], so Char must be a
		// valid index; an empty array skips the update.
		for (int i = 0; i < HitPoints.Length; i++){
			PlayerCharacter character = PlayerTeam.Instance.GetCharacter(NrToName(Char));
			ChangeStats();
			HitPoints[Char].text = character.Hitpoints.ToString();
		}
	}
	
	/// <summary>
	/// Numbers 0 to 3 map to team names; any other number logs an error and returns an empty
	/// string.
	/// </summary>
	private string NrToName(int characterNr) {
		switch (characterNr) {
		case 0:
			return "Nate";
		case 1:
			return "Tlob";
		case 2:
			return "Mya";
		case 3:
			return "K-Ken";
		default:
			Debug.LogError("Does not understand character number "+characterNr);
			return string.Empty;
		} 
}
}
