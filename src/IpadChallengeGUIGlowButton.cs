/*
 * Highlight marker that the manager places over the chosen button and shows or hides. On Awake it
 * starts an endless iTween ping-pong that scales its child sprite toward 0.075 in x and y over one
 * second each way.
 */
using UnityEngine;
using System.Collections;

public class IpadChallengeGUIGlowButton : MonoBehaviour {
    public IpadChallengeGUIButtonManager Manager;
    
    void Awake() {
        var sprite = GetComponentInChildren<UISprite>();
        Hashtable ht = new Hashtable();
        ht.Add("x", 0.075f);
        ht.Add("y", 0.075f);
        ht.Add("time", 1f);
        
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        ht.Add("looptype", iTween.LoopType.pingPong);
        iTween.ScaleTo(sprite.gameObject, ht);
    }
    
    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Unhide() {
        gameObject.SetActive(true);
    }
}
