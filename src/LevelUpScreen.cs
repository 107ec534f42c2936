/*
 * Steps through pending level-ups one character at a time. The static levelUpDifferences map is
 * shared across instances and holds each character's stat gains. Each setup shows one entry and
 * removes it; Continue then either shows the next entry or plays the screen's clip in reverse and
 * calls callOnDone.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUpScreen : MonoBehaviour {
    public static Dictionary<PlayerCharacter, Dictionary<string, int>> levelUpDifferences = new Dictionary<PlayerCharacter, Dictionary<string, int>>();

	public UILabel topName, levelShow;
	public UILabel[] upgradeDif = new UILabel[6];

	public System.Action callOnDone;

	public void SetupLevelUpScreen () {
        if (levelUpDifferences.Count > 0) {
            KeyValuePair<PlayerCharacter, Dictionary<string, int>> d = new KeyValuePair<PlayerCharacter, Dictionary<string, int>>();
            // Takes whichever entry comes first in enumeration and stops.
            foreach (KeyValuePair<PlayerCharacter, Dictionary<string, int>> diff in levelUpDifferences) {
                d = diff;
                break;
            }		
		
            topName.text = d.Key.Name + " Level Up!";
            levelShow.text = "Level " + d.Key.Level;

            int used  = 0;

            // Each gain fills one label as name +value. More gains than upgradeDif holds would
            // index out of range.
            foreach (KeyValuePair<string, int> dif in d.Value) {
                upgradeDif[used].gameObject.SetActive(true);
                upgradeDif[used].text = dif.Key + " +" + dif.Value;
                used++;
            }

            for (int i = used; i < upgradeDif.Length; i++) {
                upgradeDif[i].gameObject.SetActive(false);
            }

            levelUpDifferences.Remove(d.Key);
        }
	}

	public void ContinuePressed () {
        if (levelUpDifferences.Count > 0) SetupLevelUpScreen();
        else {
		    LevelUpScreenExit ();

            if (callOnDone != null) callOnDone();
        }
	}

	public void LevelUpScreenEnter (){
		animation["LevelUpScreen"].speed = 1;
		animation["LevelUpScreen"].time = 0;
		animation.Play("LevelUpScreen");
	}

	public void LevelUpScreenExit (){
		// Plays the clip backwards from its end, undoing the entry animation.
		animation["LevelUpScreen"].speed = -1;
		animation["LevelUpScreen"].time = animation["LevelUpScreen"].length;
		animation.Play("LevelUpScreen");
	}
}
