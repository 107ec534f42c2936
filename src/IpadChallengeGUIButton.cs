/*
 * Large combat button that reports clicks to its manager and shows or hides itself, either at once
 * through SetActive or with iTween scale animations. PopIn grows the button from zero scale to
 * full size, and PopOut shrinks x and y to zero. Both hand the caller's callback to iTween's
 * oncomplete message, which runs a private handler on the same object.
 */
using UnityEngine;
using System.Collections;

public class IpadChallengeGUIButton : MonoBehaviour {
    public IpadChallengeGUIButtonManager Manager;

    void OnClick() {
        Manager.Clicked(this);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Unhide() {
        gameObject.SetActive(true);
    }
    
    
    public void PopIn(System.Action onFinished = null, iTween.EaseType easeType = iTween.EaseType.easeOutElastic) {
        // A no-op replaces null, so the completion handler always receives an action.
        if(null == onFinished) {
            onFinished = () => { };
        }
        
        Hashtable ht = new Hashtable();
        ht.Add("x", 1);
        ht.Add("y", 1);
        ht.Add("z", 1);
        ht.Add("time", 1f);
        // Scale is zeroed before the tween starts, so the grow always begins from nothing.
        transform.localScale = Vector3.zero;
        
        ht.Add("easetype", easeType);
        // iTween calls this method by name on oncompletetarget and passes oncompleteparams to it.
        ht.Add("oncomplete", "finished");
        ht.Add("oncompleteparams", onFinished);
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, ht);
        
        Unhide();
    }
    
    private void finished(object fin) {
        if(null != fin) {
            (fin as System.Action)();
        }
    }
    
    private void outfin(object fin) {
        Unhide();
        if(null != fin) {
            (fin as System.Action)();
        }
    }
    
    public void PopOut(System.Action onFinished = null, iTween.EaseType easeType = iTween.EaseType.easeOutElastic, float time = 1f) {
        if(null == onFinished) {
            onFinished = () => { };
        }
        
        Hashtable ht = new Hashtable();
        ht.Add("x", 0);
        ht.Add("y", 0);
        ht.Add("z", 1);
        ht.Add("time", time);
        
        ht.Add("easetype", easeType);
        ht.Add("oncomplete", "outfin");
        ht.Add("oncompleteparams", onFinished);
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, ht);
    }
}
