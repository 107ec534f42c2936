/*
 * Fan-out button for one spell or one item. SetData loads its icon and the Type, Id or Index that
 * the manager's Clicked uses to choose the action, and the move methods animate the button out
 * from, or back to, its parent button.
 */
using UnityEngine;
using System.Collections;

public class IpadChallengeGUISmallButton : MonoBehaviour {
    public IpadChallengeGUIButtonManager Manager;
    public string Type;
    public string Id;
    public int Index;

    void OnClick() {
        Manager.Clicked(this);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Unhide() {
        gameObject.SetActive(true);
    }
    
    public void SetData(string id, string type) {
        var ab = AbilityData.Instance.GetAbility(id);
        var sprite = GetComponentInChildren<UISprite>();
        sprite.spriteName = ab.IconName;
        Type = type;
        Id = id;
    }
    
    public void SetData(Item item, bool used, int i) {
        var sprite = GetComponentInChildren<UISprite>();
        sprite.spriteName = item.IconName;
        if(used) {
            // A used item can't be clicked and is tinted grey. An unused one is re-enabled and set
            // white, since buttons are reused.
            collider.enabled = false;
            sprite.color = Color.grey;
        } else {
            collider.enabled = true;
            sprite.color = Color.white;
        }
        Type = "ITEM";
        Index = i;
    }

    public void MoveByAndUnhide(Vector3 position, bool unhideBefore = true, float time = 0.1f, iTween.EaseType easeType = iTween.EaseType.easeOutBack) {
        // Stopping any running tween first keeps a pending MoveAndHide from hiding the button
        // after it has been sent out again.
        iTween.Stop(gameObject);
        var ht = new Hashtable();
        ht.Add("x", position.x);
        ht.Add("y", position.y);
        ht.Add("z", position.z);
        ht.Add("easetype", easeType);
        ht.Add("time", time);
        if(unhideBefore) {
            Unhide();
        } else {
            // If the button is not shown up front, it is hidden once the move completes.
            ht.Add("oncomplete", "Hide");
        }
        
        iTween.MoveBy(gameObject, ht);
    }
    
    public void MoveAndHide(Vector3 position) {
        iTween.Stop(gameObject);
        var ht = new Hashtable();
        ht.Add("x", position.x);
        ht.Add("y", position.y);
        ht.Add("z", position.z);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("time", 0.1f);
        // iTween calls Hide by name when the 0.1 s linear move ends.
        ht.Add("oncomplete", "Hide");
        
        iTween.MoveTo(gameObject, ht);
    }
}
