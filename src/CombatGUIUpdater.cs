/*
 * Updates the combat HUD rows, where every array is indexed by the same character slot. A health
 * change counts the displayed number toward a target one point at a time in a coroutine and scales
 * the bar by current over max health. SetHealthDirectly jumps straight to a value instead.
 * Name-based overloads find the slot by matching a row's label text, and buff methods show an up
 * or down icon per stat or hide it at zero.
 */
using UnityEngine;
using System.Collections;

public class CombatGUIUpdater : MonoBehaviour {
	
	public UILabel[] charNames;
	
	public UISprite[] healthBar;
	public UILabel[] currentHealth;
	public UILabel[] maxHealth;
	/// <summary>
	/// Per-slot counting state is sized to charNames in Start, so the other arrays need at least
	/// that many entries.
	/// </summary>
	private int[] targetHealth;
	private int[] healthNow;
	private bool[] isUpdatingHealth;
	
	public UISprite[] strSprite;
	public UISprite[] mrSprite;
	public UISprite[] acSprite;
	private readonly string strBuffName = "buff_trackerStr";
	private readonly string mrBuffName = "buff_trackerMr";
	private readonly string acBuffName = "buff_trackerAC";
	
	/// <summary>
	/// All buff icons start hidden.
	/// </summary>
	void Start() 
	{
		
		foreach (UISprite aSprite in strSprite) 
		{
			aSprite.gameObject.SetActive(false);
		}
		
		foreach (UISprite aSprite in mrSprite) 
		{
			aSprite.gameObject.SetActive(false);
		}
		
		foreach (UISprite aSprite in acSprite) 
		{
			aSprite.gameObject.SetActive(false);
		}

		isUpdatingHealth = new bool[charNames.Length];
		
		healthNow = new int[charNames.Length];
		
		targetHealth = new int[charNames.Length];
	}
	
	public void ChangeCharName(int charID, string newName)
	{
		charNames[charID].text = newName;
	}
	
	/// <summary>
	/// Matches displayed label text, so a slot is found only after its name has been set. When no
	/// name matches, it logs and returns -1, and the int overloads then fail on index -1.
	/// </summary>
	public int GetCharIDFromName(string charName)
	{
		for(int i = 0; i < charNames.Length; i++)
		{
			if(charNames[i].text == charName)
			{
				return i;
			}
		}
		
		Debug.LogError("Tried to find combatgui for " + charName + ". it failed");
		return -1;
	}
	
	public void UpdateMaxHealth(string charName, int newMaxHealth)
	{
		UpdateMaxHealth(GetCharIDFromName(charName), newMaxHealth);
	}
	
	public void UpdateMaxHealth(int charID, int newMaxHealth)
	{
		maxHealth[charID].text = newMaxHealth.ToString();
	}
	
	public void UpdateCurrentHealth(string charName, int newCurrentHealth)
	{
		UpdateCurrentHealth(GetCharIDFromName(charName), newCurrentHealth);
	}
	
	/// <summary>
	/// If a count is already running for the slot, only the target changes and the running
	/// coroutine follows it. Otherwise counting starts from the number now on the label, which must
	/// parse as an int.
	/// </summary>
	public void UpdateCurrentHealth(int charID, int newCurrentHealth)
	{
		targetHealth[charID] = newCurrentHealth;
		if(!isUpdatingHealth[charID])
		{
			healthNow[charID] = int.Parse(currentHealth[charID].text);
			StartCoroutine(StartUpdatingHealth(charID));
		}
	}
	
	private IEnumerator StartUpdatingHealth(int charID)
	{
		isUpdatingHealth[charID] = true;
		
		while(healthNow[charID] != targetHealth[charID])
		{
			if(healthNow[charID] < targetHealth[charID]) {
				healthNow[charID]++;
			}
			else {
				healthNow[charID]--;
			}
			
			currentHealth[charID].text = healthNow[charID].ToString();
			Vector3 tempVec = healthBar[charID].transform.localScale;
			// Bar width is current health over the max label's value; for example, 45 of 90 gives
			// 0.5.
			tempVec.x = (float)healthNow[charID] / float.Parse(maxHealth[charID].text);
			healthBar[charID].transform.localScale = tempVec;
			
			// The wait shrinks with the distance left, so big changes run fast and slow down near
			// the end. With 99 to go it waits 0.003 s, and after the last step 0.3 s.
			float delay = (0.3f / (Mathf.Abs((float)targetHealth[charID] - (float)healthNow[charID]) + 1));
			yield return new WaitForSeconds(delay);
		}
		
		isUpdatingHealth[charID] = false;
	}
	
	public void SetHealthDirectly(string charName, int newCurrentHealth)
	{
		SetHealthDirectly(GetCharIDFromName(charName), newCurrentHealth);
	}
	
	/// <summary>
	/// Also resets the counted value. A count already running continues from here toward its own
	/// target.
	/// </summary>
	public void SetHealthDirectly(int charID, int newCurrentHealth)
	{
		currentHealth[charID].text = newCurrentHealth.ToString();
		Vector3 tempVec = healthBar[charID].transform.localScale;
		tempVec.x = (float)newCurrentHealth / float.Parse(maxHealth[charID].text);
		healthBar[charID].transform.localScale = tempVec;
		healthNow[charID] = newCurrentHealth;
	}
	
	#region Buffing
	
	public void BuffStr(string charName, int buff)
	{
		
		BuffStr(GetCharIDFromName(charName), buff);
	}
	
	/// <summary>
	/// Zero hides the icon; otherwise the sign picks the sprite, so a negative buff shows
	/// "buff_trackerStrDown".
	/// </summary>
	public void BuffStr(int charID, int buff) 
	{
		if (buff == 0) 
		{
			 strSprite[charID].gameObject.SetActive(false);
		}
		else 
		{
			strSprite[charID].gameObject.SetActive(true);
			if (buff < 0) 
			{
				strSprite[charID].spriteName = strBuffName + "Down";
			}
			else 
			{
				strSprite[charID].spriteName = strBuffName + "Up";
		}
		}
		
	} // end BuffStr
	
	/// <summary>
	/// Same rule as BuffStr for the MR icon, addressed by slot only.
	/// </summary>
	public void BuffMr(int charID, int buff) 
	{
		if (buff == 0) 
		{
			mrSprite[charID].gameObject.SetActive(false);
		}
		else 
		{
			mrSprite[charID].gameObject.SetActive(true);
			if (buff < 0) 
			{
				mrSprite[charID].spriteName = mrBuffName + "Down";
			}
			else 
			{
				mrSprite[charID].spriteName = mrBuffName + "Up";
			}
		}
	} // END BuffMr
	
	
	/// <summary>
	/// Same rule as BuffStr for the AC icon, addressed by slot only.
	/// </summary>
	public void BuffAc(int charID, int buff) 
	{
		if (buff == 0) 
		{
			 acSprite[charID].gameObject.SetActive(false);
		}
		else 
		{		
			acSprite[charID].gameObject.SetActive(true);
			if (buff < 0) 
			{
				acSprite[charID].spriteName = acBuffName + "Down";
			}
			else 
			{
				acSprite[charID].spriteName = acBuffName + "Up";
			}
		}		
	} // END BuffAc
	
	
	#endregion
	
	
	
} // end CombatGUIUpdater
