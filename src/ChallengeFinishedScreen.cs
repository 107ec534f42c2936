/*
 * Shows the post-challenge results: a total XP figure from a static tally, then one row per party
 * member with an XP bar and a level-up marker. On continue, the stored completion callback goes to
 * the level-up screen when LevelUpScreen.levelUpDifferences has entries, and is called directly
 * otherwise. Both paths play the panel's exit animation.
 */
using UnityEngine;

public class ChallengeFinishedScreen : MonoBehaviour {
	
	/// <summary>
	/// Other code adds to this total, and it is zeroed as soon as it is displayed.
	/// </summary>
	public static int xpEarned = 0;
	
	public UILabel xpAmount;
	
	public GameObject[] characterObj;
	public UILabel[] characterName;
	public UISprite[] levelUpIndicator;
	public UISprite[] xpMeter;
	
	public LevelUpScreen levelUpScreen;
	
	private System.Action callOnDone;
	
	public void SetupFinishScreen(System.Action actionDone)
	{
		callOnDone = actionDone;
		xpAmount.text = xpEarned.ToString() + " XP";
		xpEarned = 0;
		PlayerCharacter[] chars = PlayerTeam.Instance.GetAllCharacters();
		// Four row slots are assumed, and rows beyond the party size are hidden.
		for(int i=0; i<4;++i)
		{
			if(i<chars.Length)
			{
				characterObj[i].SetActive(true);
				characterName[i].text = chars[i].Name;
				// Bar width is the fraction of XP toward the next level; for example, 30 of 120 XP
				// gives an x scale of 0.25.
				xpMeter[i].transform.localScale = new Vector3((float)chars[i].CurrentXp/(float)chars[i].xpToNextLvl, xpMeter[i].transform.localScale.y, xpMeter[i].transform.localScale.z);
				if(LevelUpScreen.levelUpDifferences.ContainsKey(chars[i]))
					levelUpIndicator[i].gameObject.SetActive(true);
				else
					levelUpIndicator[i].gameObject.SetActive(false);
			}
			else
			{
				characterObj[i].SetActive(false);
			}
		}
	}
	
	public void ContinuePressed()
	{
		if(LevelUpScreen.levelUpDifferences.Count>0)
		{
			
			// The exit animation plays before either branch continues.
			FinishScreenExit();
			levelUpScreen.callOnDone=callOnDone;
			levelUpScreen.SetupLevelUpScreen();
			levelUpScreen.LevelUpScreenEnter();
		}
		else
		{
			FinishScreenExit();
			if(callOnDone!= null){
				callOnDone();
			}
		}
	}
	
	public void FinishScreenEnter()
	{		
		animation["ChallengeFinished"].speed = 1;
		animation["ChallengeFinished"].time = 0.0f;		
		animation.Play("ChallengeFinished");
	}
	
	public void FinishScreenExit()
	{		
		animation["ChallengeFinished"].speed = -1;
		animation["ChallengeFinished"].time = animation["ChallengeFinished"].length;		
		animation.Play("ChallengeFinished");
	}
}
