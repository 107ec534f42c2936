/*
 * Party member health bar that Initialize binds to a combat entity. Update then eases the shown
 * number and fill toward the entity's current hitpoints rather than jumping, while InstantUpdate
 * snaps them.
 */
using UnityEngine;

public class IpadChallengeGUIHealthBar : MonoBehaviour {
    private CombatChallengeEntity playerCharacter;
    public UIFilledSprite BarSprite;
    public GameObject Scale;
    public UILabel NameLabel;
    public UILabel CurHealth;
    public UILabel MaxHealth;
    
    private float internalHealth = 0;
    
    
    void Awake() {
        // The bar stays inactive until Initialize, and while it is inactive Update skips its
        // easing.
        Scale.SetActive(false);
    }

    public void Update() {
        if(playerCharacter == null) {
            return;
        }
        if(!Scale.activeSelf) {
            return;
        }
        // Each frame covers deltaTime*5 of the remaining gap. At 60 fps that is about 0.083, so a
        // drop from 100 to 50 shows about 95.8 after one frame.
        internalHealth = Mathf.Lerp(internalHealth, playerCharacter.CombatStats.Hitpoints, Time.deltaTime * 5);
        int max = playerCharacter.CombatStats.MaxHitpoints;
        
        internalHealth = Mathf.Clamp(internalHealth, 0, 4.212332e+08f);
        CurHealth.text = Mathf.RoundToInt(internalHealth).ToString();
        float percent = internalHealth / max;
        percent = Mathf.Clamp01(percent);
        BarSprite.fillAmount = percent;
    }
    
    public void InstantUpdate() {
        internalHealth = playerCharacter.CombatStats.Hitpoints;
        // The maximum is read back from the label that Initialize filled, so Initialize must run
        // first.
        int max = System.Convert.ToInt32(MaxHealth.text);
        CurHealth.text = Mathf.RoundToInt(internalHealth).ToString();
        float percent = internalHealth / max;
        BarSprite.fillAmount = percent;
    }
    
    public void Initialize(CombatChallengeEntity pc) {
        playerCharacter = pc;
        NameLabel.text = pc.Name;
        internalHealth = pc.CombatStats.Hitpoints;
        CurHealth.text = Mathf.RoundToInt(internalHealth).ToString();
        MaxHealth.text = pc.CombatStats.MaxHitpoints.ToString();
        // Float division matters here: integer division would turn 30/40 into 0 instead of 0.75.
        var percent = (float)pc.CombatStats.Hitpoints / (float)pc.CombatStats.MaxHitpoints;
        BarSprite.fillAmount = percent;
        Scale.SetActive(true);
    }
}
