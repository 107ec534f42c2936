/*
 * Drives the combat command bar. It wires every button back to itself, routes their clicks to the
 * challenge GUI, and animates two fan-out menus that spring out from the Spell and Item buttons:
 * one of spell buttons and one of equipped-item buttons. The spellsToggled and itemsToggled flags
 * record which fan is out, and ToggleSpells and ToggleItems use them to ignore repeated open or
 * close requests. Opening one fan closes the other, and any command click closes both.
 * TemporaryHide and TemporaryUnhide work as a pair through tempHidden to restore the main buttons
 * that were visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IpadChallengeGUIButtonManager : MonoBehaviour {
    public IpadChallengeGUIButton AttackButton;
    public IpadChallengeGUIButton DefendButton;
    public IpadChallengeGUIButton ArrowLeft;
    public IpadChallengeGUIButton ArrowRight;
    public IpadChallengeGUIButton FleeButton;
    public IpadChallengeGUIButton ItemButton;
    public IpadChallengeGUIButton SpellButton;
    public IpadChallengeGUIGlowButton ButtonGlow;
    
    public IpadChallengeGUI ChallengeGui;
    
    public List<IpadChallengeGUISmallButton> SpellButtons;
    public List<IpadChallengeGUISmallButton> ItemButtons;
    
    private bool itemsToggled = false;
    private bool spellsToggled = false;
    
    /// <summary>
    /// Holds the main buttons that were active when TemporaryHide ran. TemporaryUnhide shows them
    /// again and empties the list.
    /// </summary>
    private List<IpadChallengeGUIButton> tempHidden = new List<IpadChallengeGUIButton>();
    
    /// <summary>
    /// Sets Manager on every button before any click can arrive, so each OnClick lands in a Clicked
    /// overload. Everything starts hidden.
    /// </summary>
    void Awake() {
        AttackButton.Manager = this;
        DefendButton.Manager = this;
        ArrowLeft.Manager = this;
        ArrowRight.Manager = this;
        FleeButton.Manager = this;
        ItemButton.Manager = this;
        SpellButton.Manager = this;
        ButtonGlow.Manager = this;
        foreach(IpadChallengeGUISmallButton button in SpellButtons) {
            button.Manager = this;
            button.Hide();
        }
        foreach(IpadChallengeGUISmallButton button in ItemButtons) {
            button.Manager = this;
            button.Hide();           
        }
        
        ArrowRight.Hide();
        ArrowLeft.Hide();
        FleeButton.Hide();    
        AttackButton.Hide();    
        DefendButton.Hide();    
        ItemButton.Hide();    
        SpellButton.Hide();
        ButtonGlow.Hide();
    }
    
    void Update() {
        if(Input.GetKeyDown(KeyCode.J)) {
            SpellButton.PopIn();
        }
    }
    
    /// <summary>
    /// Runs as the iTween oncomplete of MoveButtonSlow. It hides Defend and grows ArrowLeft from
    /// zero scale, then hands a second grow, of SpellButton, to LAHelpers.ExecuteIn with a 1-second
    /// argument.
    /// </summary>
    private void DefendButtonAtAttack() {
        DefendButton.Hide();
        Hashtable ht = new Hashtable();
        ht.Add("x", 1);
        ht.Add("y", 1);
        ht.Add("z", 1);
        ht.Add("time", 1f);
        ArrowLeft.transform.localScale = Vector3.zero;
        
        ht.Add("easetype", iTween.EaseType.easeOutElastic);
        iTween.ScaleTo(ArrowLeft.gameObject, ht);
        ArrowLeft.Unhide();
        
        LAHelpers.ExecuteIn(1f, delegate {
            ht = new Hashtable();
            ht.Add("x", 1);
            ht.Add("y", 1);
            ht.Add("z", 1);
            ht.Add("time", 1f);
            SpellButton.transform.localScale = Vector3.zero;
            
            ht.Add("easetype", iTween.EaseType.easeOutElastic);
            iTween.ScaleTo(SpellButton.gameObject, ht);
            SpellButton.Unhide();
        }, this);
    }
    
    /// <summary>
    /// Closes both fans, records which main buttons are active in the hierarchy, then hides all
    /// main buttons and the glow. The glow is not recorded, so TemporaryUnhide does not bring it
    /// back.
    /// </summary>
    public void TemporaryHide() {
        ToggleSpells(false);
        ToggleItems(false);
        if(FleeButton.gameObject.activeInHierarchy) {
            tempHidden.Add(FleeButton);
        }       
        if(AttackButton.gameObject.activeInHierarchy) {
            tempHidden.Add(AttackButton);
        }       
        if(DefendButton.gameObject.activeInHierarchy) {
            tempHidden.Add(DefendButton);
        }       
        if(ItemButton.gameObject.activeInHierarchy) {
            tempHidden.Add(ItemButton);
        }       
        if(SpellButton.gameObject.activeInHierarchy) {
            tempHidden.Add(SpellButton);
        }       
        if(ArrowRight.gameObject.activeInHierarchy) {
            tempHidden.Add(ArrowRight);
        }   
        if(ArrowLeft.gameObject.activeInHierarchy) {
            tempHidden.Add(ArrowLeft);
        }         
        ArrowRight.Hide();
        ArrowLeft.Hide();
        FleeButton.Hide();    
        AttackButton.Hide();    
        DefendButton.Hide();    
        ItemButton.Hide();    
        SpellButton.Hide();
        ButtonGlow.Hide();
    }
    
    public void TemporaryUnhide() {
        foreach(IpadChallengeGUIButton button in tempHidden) {
            button.Unhide();
        }
        tempHidden.Clear();
    }
    
    public void Clicked(IpadChallengeGUIButton button) {
        // Clicks are ignored while the challenge has input disabled. If no challenge is set, the
        // click is still processed.
        if(ChallengeGui.Challenge != null && !ChallengeGui.Challenge.InputEnabled) {
            return;
        }
        if( button == AttackButton ) {
            ToggleItems(false);
            ToggleSpells(false);
            
            // Attack and Defend select abilities by fixed ids and move the glow onto the pressed
            // button.
            ChallengeGui.AbilitySelected( "ATTACK" );
            ButtonGlow.transform.position = AttackButton.transform.position;
            ButtonGlow.Unhide();
            return;
        }
        if( button == DefendButton ) {
            ToggleItems(false);
            ToggleSpells(false);
            
            ChallengeGui.AbilitySelected( "DEFEND" );
            ButtonGlow.transform.position = DefendButton.transform.position;
            ButtonGlow.Unhide();
        }
        // The Spell button opens its fan only when the active entity has at least one ability in
        // the SPELLS group; otherwise the click does nothing.
        if( button == SpellButton ) {
            bool canSpell = false;
            foreach(string a in ChallengeGui.Challenge.ActiveEntity.Abilities) {
                var ability = AbilityData.Instance.GetAbility(a);
                if(ability.Group == AbilityGroup.SPELLS) {
                    canSpell = true;
                    break;
                }
            }
            if(!canSpell) {
                return;
            }
            ToggleItems(false);
            // Works as a toggle: a second click closes the fan, and the glow moves only when the
            // fan ends up open.
            ToggleSpells(!spellsToggled);
            if(spellsToggled) {
                ButtonGlow.transform.position = SpellButton.transform.position;
                ButtonGlow.Unhide();
            }
        }
        if( button == ItemButton ) {
            if(PlayerInventory.Instance.EquippedItems.Count <= 0) {
                return;
            }
            ToggleSpells(false);
            ToggleItems(!itemsToggled);
            if(itemsToggled) {
                ButtonGlow.transform.position = ItemButton.transform.position;
                ButtonGlow.Unhide();
            }
        }
        if( button == FleeButton ) {
            ToggleItems(false);
            ToggleSpells(false);
            ChallengeGui.Flee();
        }
        // The arrows swap Attack and Defend in the same slot. ArrowLeft shows Defend, hides Attack
        // and shrinks itself over 0.2 s while ArrowRight pops in; ArrowRight does the reverse.
        if( button == ArrowLeft ) {
            ToggleItems(false);
            ToggleSpells(false);
            ButtonGlow.Hide();
            ArrowRight.PopIn();
            DefendButton.Unhide();
            ArrowLeft.PopOut(null, iTween.EaseType.easeInCirc, 0.2f);
            AttackButton.Hide();
        }
        if( button == ArrowRight ) {
            ToggleItems(false);
            ToggleSpells(false);
            ButtonGlow.Hide();
            ArrowLeft.PopIn();
            AttackButton.Unhide();
            ArrowRight.PopOut(null, iTween.EaseType.easeInCirc, 0.2f);
            DefendButton.Hide();
        }
    }
    
    /// <summary>
    /// moveOut true opens the spell fan and false closes it. Either request is ignored if the fan
    /// is already in that state.
    /// </summary>
    public void ToggleSpells(bool moveOut) {
        if(moveOut) {
            if(spellsToggled) {
                return;
            }
            spellsToggled = true;
            ButtonGlow.transform.position = SpellButton.transform.position;
            ButtonGlow.Unhide();
        
            // Loops over every ability index but places only spells, so SpellButtons[i] and
            // offset[i] share the ability's position in the list, and slots that belong to
            // non-spell abilities stay unused. Both lists are indexed by i, so the ability count
            // must fit within both of them.
            for(int i = 0; i < ChallengeGui.Challenge.ActiveEntity.Abilities.Count; i++) {
                var ability = AbilityData.Instance.GetAbility(ChallengeGui.Challenge.ActiveEntity.Abilities[i]);
                if(ability.Group != AbilityGroup.SPELLS) {
                    continue;
                }
                
                var offsetFor4 = new List<Vector3> { 
                    new Vector3(0.05f, 0.03f, 0),
                    new Vector3(0.05f, 0f, 0),
                    new Vector3(0.05f, -0.03f, 0),
                    new Vector3(0.08f, 0.015f, 0),
                    new Vector3(0.08f, -0.015f),
                    new Vector3(0.11f, 0f, 0),
                };
                var offsetFor3 = new List<Vector3> { 
                    new Vector3(0.05f, 0.015f, 0),
                    new Vector3(0.08f, 0f, 0),
                    new Vector3(0.05f, -0.015f, 0),
                    new Vector3(0.08f, 0.015f, 0),
                    new Vector3(0.08f, -0.015f),
                    new Vector3(0.11f, 0f, 0),
                };
                List<Vector3> offset;
                
                // More than three abilities selects offsetFor4, whose first column is spread wider
                // vertically; three or fewer select offsetFor3.
                if(ChallengeGui.Challenge.ActiveEntity.Abilities.Count > 3) {
                    offset = offsetFor4;
                } else {
                    offset = offsetFor3;
                }
                // Offsets scale with field of view divided by 30. At 60 degrees the factor is 2,
                // so offset (0.05, 0.03) becomes (0.1, 0.06).
                var fov = ChallengeGui.Challenge.Camera.fieldOfView / 30f;
                var spellButton = SpellButtons[i];
                // Each button starts on the Spell button and moves by its offset. Durations are
                // staggered by index, from 0.25 s for i = 0 to 0.35 s for i = 2.
                spellButton.transform.position = SpellButton.transform.position;
                spellButton.MoveByAndUnhide(offset[i] * fov, true, 0.25f + 0.05f * i, iTween.EaseType.easeOutBack);
                spellButton.SetData(ChallengeGui.Challenge.ActiveEntity.Abilities[i], "ABILITY");
            }
        } else {
            if(!spellsToggled) {
                return;
            }
            // Closing sends every spell button back, including ones never shown, and MoveAndHide
            // deactivates each one when its move ends.
            foreach(IpadChallengeGUISmallButton button in SpellButtons) {
                button.MoveAndHide(SpellButton.transform.position);
            }
            spellsToggled = false;
        }
        
    }

    public void ToggleItems(bool moveOut) {
        if(moveOut) {
            if(itemsToggled) {
                return;
            }
            itemsToggled = true;
            ButtonGlow.transform.position = SpellButton.transform.position;
            ButtonGlow.Unhide();
            // There is one button per equipped item, so ItemButtons must have at least as many
            // entries as EquippedItems.
            for(int i = 0; i < PlayerInventory.Instance.EquippedItems.Count; i++) {
                var item = PlayerInventory.Instance.EquippedItems[i];
                var btn = ItemButtons[i];
                btn.transform.position = ItemButton.transform.position;
                var fov = ChallengeGui.Challenge.Camera.fieldOfView / 30f;
                // Buttons line up to the right. At field of view 30, item 2 moves by 0.05 + 0.07 =
                // 0.12 in x over 0.25 + 0.3 = 0.55 s.
                btn.MoveByAndUnhide(new Vector3(0.05f * fov + 0.035f * i * fov, 0, 0), true, 0.25f + 0.15f * i, iTween.EaseType.easeOutBack);
                // Passes whether the item in this slot has already been used, which greys the
                // button out and disables its collider.
                btn.SetData(item, PlayerInventory.Instance.equippedItemsUsed[i], i);
            }
        } else {
            if(!itemsToggled) {
                return;
            }
            foreach(IpadChallengeGUISmallButton button in ItemButtons) {
                button.MoveAndHide(ItemButton.transform.position);
            }
            itemsToggled = false;
        }
        
    }
    
    /// <summary>
    /// Small-button clicks first close both fans, then act on Type: ABILITY selects by Id and ITEM
    /// selects by inventory Index. Any other Type selects nothing. The glow is hidden afterwards.
    /// </summary>
    public void Clicked(IpadChallengeGUISmallButton button) {
        ToggleSpells(false);
        ToggleItems(false);
        if(button.Type == "ABILITY") {
            ChallengeGui.Challenge.SelectAbility(button.Id);
        } else if(button.Type == "ITEM") {
            ChallengeGui.Challenge.SelectItemFromIndex(button.Index);
        }
        ButtonGlow.Hide();
    }
   
    
    public void MoveButton(IpadChallengeGUIButton btnToMove, IpadChallengeGUIButton moveTo) {
        btnToMove.transform.position = moveTo.transform.position;
    }
   
    /// <summary>
    /// Tweens btnToMove onto moveTo's position over 0.5 s, with z lowered by 0.0001, then calls
    /// DefendButtonAtAttack on this manager.
    /// </summary>
    public void MoveButtonSlow(IpadChallengeGUIButton btnToMove, IpadChallengeGUIButton moveTo) {
        Hashtable ht = new Hashtable();
        ht.Add("x", moveTo.transform.position.x);
        ht.Add("y", moveTo.transform.position.y);
        ht.Add("z", moveTo.transform.position.z - 0.0001f);
        ht.Add("time", 0.5f);

        ht.Add("oncomplete", "DefendButtonAtAttack");
        ht.Add("oncompletetarget", gameObject);
        iTween.MoveTo(btnToMove.gameObject, ht);
    }
    
    public void HideAllButtons() {
        ArrowRight.Hide();
        ArrowLeft.Hide();
        FleeButton.Hide();    
        AttackButton.Hide();    
        DefendButton.Hide();    
        ItemButton.Hide();    
        SpellButton.Hide();
        ButtonGlow.Hide();
    }
    
    /// <summary>
    /// Drops the recorded buttons, so a later TemporaryUnhide restores none from the finished
    /// challenge.
    /// </summary>
    public void ChallengeEnded() {
        tempHidden.Clear();
    }
}
