/*
 * Combat GUI front end: it holds the current CombatChallenge, passes ability, item and flee
 * choices from the button manager on to it, and turns a target's world position into centred
 * screen coordinates for floating damage text.
 */
using UnityEngine;

public class IpadChallengeGUI : ChallengeGUI {
    public CombatChallenge Challenge;
    
    public IpadChallengeGUIButtonManager ButtonManager;
    
    public IpadChallengeGUIHealthBarsManager HealthBarManager;

    public override void Initialize(Challenge challenge) {
        // This is an explicit cast, so a challenge that is not a CombatChallenge throws here.
        Challenge = ( CombatChallenge )challenge;
        ButtonManager.HideAllButtons();
    }

    public void AbilitySelected(string id) {
        if (Challenge) {
            Challenge.SelectAbility(id);
        }
    }

    public void ItemSelected(string id) {
        if (Challenge) {
            Challenge.SelectItem(id);
        }
    }

    public override void ChallengeEnded(Challenge c, ChallengeOutcome outcome) {
        ButtonManager.ChallengeEnded();
    }

    public void DamageText(string text, CombatChallengeEntity target, Color color, float size = 1) {
        Vector3 point = Challenge.ViewportCamera.WorldToViewportPoint(target.transform.position);
        // Viewport coordinates run from 0 to 1. This recentres them to -1..1, so x 0.75 becomes
        // 0.5 and the screen centre becomes 0.
        point.x = (point.x - 0.5f) * 2;
        point.y = (point.y - 0.5f) * 2;
        point.z = 0;
        GetComponentInChildren<DamageNumbers>().NewDamageNumber(text, point, size, color);
    }
    
    public void Flee() {
        if (Challenge) {
            Challenge.TryFlee();
        }
    }
}
