/*
 * Drives the combat command bar through a legacy Animation component on this object, which slides
 * the attack, skill, item and flee panels in and out and fades glow highlights on the main
 * buttons. The attack, skill and item show methods act as toggles, and each first hides the other
 * two panels, so these calls keep at most one of those panels open. The private shown flags track
 * which panels are open. Every panel hide and every glow fade-out plays a clip backwards from its
 * end. Greying a button disables its collider and tints its icon, and the small skill and item
 * buttons are refilled from an entity's abilities and the player's equipped items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonManager : MonoBehaviour {
	
	/// <summary>
	/// Records whether each glow highlight is faded in. Keys are the prefixes used to build clip
	/// names ("Skills", "Attack", "Item"). UnGlow reverses a fade only for a key that is present
	/// and true.
	/// </summary>
	private Dictionary<string, bool> isGlow = new Dictionary<string, bool>();
	
	public GameObject[] smallItemButton;
	public GameObject[] smallSkillButton;
	public GameObject[] adArrows;
	public GameObject attackButton;
	public GameObject defendButton;
	public GameObject mainSkillButton;
	public GameObject mainItemButton;
	public GameObject fleeButton;
	/// <summary>
	/// These flags mirror which panel clip was last played forward. A hide call on a closed panel
	/// does nothing, and a second show call closes the panel.
	/// </summary>
	private bool skillsShown = false;
	private bool itemsShown = false;
	private bool attackShown = false;
	private bool fleeShown = false;
	
	void Start()
	{
		skillsShown = false;
		itemsShown = false;
		attackShown = false;
		fleeShown = false;
		// Dictionary.Add throws if a key already exists, so Start must run only once per instance.
		isGlow.Add ("Skills",false);
		isGlow.Add ("Attack",false);
		isGlow.Add ("Item",false);
		
		// Each clip gets its own layer because Animation.Play by default stops only clips on the
		// same layer. This lets a panel slide, a fade and a glow run at the same time.
		animation["AttackButtonFadeIn"].layer = 1;
		animation["AttackButtonGlow"].layer = 2;
		animation["AttackEnter"].layer = 9;
		animation["SmallSkillButtonEnter"].layer = 7;
		animation["ItemsEnter"].layer = 8;
		animation["ItemButtonFadeIn"].layer = 5;
		animation["ItemButtonGlow"].layer = 6;
		animation["SkillsButtonFadeIn"].layer = 3;
		animation["SkillsButtonGlow"].layer = 4;
		animation["FleeButtonEnter"].layer = 10;
		// The bar starts with the attack arrow and attack button visible and defend hidden.
		GoAttack();
	}
	
	/// <summary>
	/// Maps a string ID to the button or buttons to disable. "MainChange" covers both arrows, and
	/// unknown IDs are ignored.
	/// </summary>
	public void GreyOutButton(string buttonID)
	{
		switch (buttonID) {
		case "Attack":
			GreyThis(attackButton);
			break;
		case "Defend":
			Debug.Log(defendButton);
			GreyThis(defendButton);
			break;
		case "MainChange":
			GreyThis(adArrows[0]);
			GreyThis(adArrows[1]);
			break;
		case "Skill":
			GreyThis(mainSkillButton);
			break;
		case "Item":
			GreyThis(mainItemButton);
			break;
		case "Flee":
			GreyThis(fleeButton);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Disables clicks through the collider, then greys a single sprite. For a button with no
	/// children that is the first UISprite found, inactive ones included; otherwise it is the first
	/// sprite named "Sprite_icon". If nothing matches, only the collider changes.
	/// </summary>
	private void GreyThis(GameObject button)
	{
		button.collider.enabled = false;
		
		UISprite[] sprites = button.GetComponentsInChildren<UISprite>(true);
		foreach (UISprite s in sprites) {
			if(button.transform.childCount == 0)
			{
				s.color = Color.grey;
				break;
			}
			else if(s.name=="Sprite_icon")
			{ 
				s.color = Color.grey;
				break;
			}
		}
	}
	
	/// <summary>
	/// Reverses GreyOutButton for the same IDs, re-enabling the collider and restoring white on the
	/// same sprite GreyThis picks.
	/// </summary>
	public void UnGreyOutButton(string buttonID)
	{
		switch (buttonID) {
		case "Attack":
			UnGreyThis(attackButton);
			break;
		case "Defend":
			UnGreyThis(defendButton);
			break;
		case "MainChange":
			UnGreyThis(adArrows[0]);
			UnGreyThis(adArrows[1]);
			break;
		case "Skill":
			UnGreyThis(mainSkillButton);
			break;
		case "Item":
			UnGreyThis(mainItemButton);
			break;
		case "Flee":
			UnGreyThis(fleeButton);
			break;
		default:
			break;
		}
	}
	
	private void UnGreyThis(GameObject button)
	{
		button.collider.enabled = true;
		
		UISprite[] sprites = button.GetComponentsInChildren<UISprite>(true);
		foreach (UISprite s in sprites) {
			if(button.transform.childCount == 0)
			{
				s.color = Color.white;
				break;
			}
			else if(s.name=="Sprite_icon")
			{ 
				s.color = Color.white;
				break;
			}
		}
	}
	
	/// <summary>
	/// Closes the attack panel first, then swaps the arrows and shows defend in place of attack.
	/// GoAttack swaps them back but reopens no panel.
	/// </summary>
	public void GoDefend()
	{
		HideAttack();
		adArrows[0].SetActive(false);
		adArrows[1].SetActive(true);
		attackButton.SetActive(false);
		defendButton.SetActive(true);
	}
	
	public void GoAttack()
	{
		adArrows[0].SetActive(true);
		adArrows[1].SetActive(false);
		attackButton.SetActive(true);
		defendButton.SetActive(false);
	}
	
	/// <summary>
	/// Unlike the other panels, flee is not a toggle: a repeat call while shown does nothing. Time
	/// is rewound to 0 so the slide-in starts from the beginning.
	/// </summary>
	public void ShowFlee()
	{
		if (!fleeShown){
			fleeShown = true;
			animation["FleeButtonEnter"].speed = 1;
			animation["FleeButtonEnter"].time = 0.0f;
			animation.Play("FleeButtonEnter");
		}
	}
	public void HideFlee()
	{
		if (fleeShown){
			fleeShown = false;
			// Playing at speed -1 from the clip's length runs the entry animation backwards,
			// sliding the button out.
			animation["FleeButtonEnter"].speed = -1;
			animation["FleeButtonEnter"].time = animation["FleeButtonEnter"].length;
			animation.Play("FleeButtonEnter");
		}
	}
	
	/// <summary>
	/// Acts as a toggle, so a second call hides the panel. Otherwise it plays a sound, closes the
	/// item and attack panels, and plays the entry clip forward from its current time.
	/// </summary>
	public void ShowSkills()
	{
		if(skillsShown)
			HideSkills();
		else
		{
			SoundManager.Instance.GetManager("UI").PlayClip("selectskills");
			skillsShown = true;
			HideItems();
			HideAttack();
			Debug.Log ("Showing Skills");
			animation["SmallSkillButtonEnter"].speed = 1;
			animation.Play("SmallSkillButtonEnter");
		}
	}
	
	public void HideSkills()
	{
		if(skillsShown)
		{
			skillsShown = false;
			Debug.Log("Hiding Skills");
			animation["SmallSkillButtonEnter"].speed = -1;
			animation["SmallSkillButtonEnter"].time = animation["SmallSkillButtonEnter"].length;
			animation.Play("SmallSkillButtonEnter");
		}
	}
	
	public void ShowItems()
	{
		if(itemsShown)
			HideItems();
		else
		{
			SoundManager.Instance.GetManager("UI").PlayClip("selectitems");
			itemsShown = true;
			HideSkills();
			HideAttack();
			Debug.Log ("Showing Items");
			animation["ItemsEnter"].speed = 1;
			animation.Play("ItemsEnter");
		}
	}
	
	public void HideItems()
	{
		if(itemsShown)
		{
			itemsShown = false;
			Debug.Log ("Hiding Items");
			
			animation["ItemsEnter"].speed = -1;
			animation["ItemsEnter"].time = animation["ItemsEnter"].length;		
			animation.Play("ItemsEnter");
		}
	}
	
	public void ShowAttack()
	{
		if(attackShown)
			HideAttack();
		else
		{
			SoundManager.Instance.GetManager("UI").PlayClip("selectattack");
			attackShown = true;
			HideSkills();
			HideItems();
			Debug.Log ("Showing Attacks");
			animation["AttackEnter"].speed = 1;
			animation.Play("AttackEnter");
		}
	}
	
	public void HideAttack()
	{
		if(attackShown)
		{
			attackShown = false;
			Debug.Log ("Hiding Attacks");
			
			animation["AttackEnter"].speed = -1;
			animation["AttackEnter"].time = animation["AttackEnter"].length;		
			animation.Play("AttackEnter");
		}
	}
	
	/// <summary>
	/// Fills the small skill buttons in order with the entity's SPELLS-group abilities, skipping
	/// other groups, and hides the unused buttons. Example: with 3 buttons and abilities [spell A,
	/// non-spell B, spell C], buttons 0 and 1 get A and C, and button 2 is deactivated.
	/// </summary>
	public void SetupSkillButton(CombatChallengeEntity curEnt)
	{
		int curSmallSkill = 0;
		// The loop stops at whichever runs out first, the buttons or the abilities.
		for(int x=0; curSmallSkill < smallSkillButton.Length && x <curEnt.Abilities.Count;++x)
		{
			Ability ab = AbilityData.Instance.GetAbility(curEnt.Abilities[x]);
			if(ab.Group == AbilityGroup.SPELLS)
			{
				GameObject smallButton = smallSkillButton[curSmallSkill];
				smallButton.SetActive(true);
				smallButton.GetComponentInChildren<GUIEventButton>().AbilityId = ab.ID;
				UISprite[] sprites = smallButton.GetComponentsInChildren<UISprite>();
				foreach (UISprite s in sprites) {
					// Every sprite except the glow takes the ability icon.
					if(s.name != "Sprite_SkillGlow")
					{
						s.spriteName = ab.IconName;
					}
				}
				
				// The label shows the ability's spirit cost.
				smallButton.GetComponentInChildren<UILabel>().text = ab.spiritCost.ToString();
				curSmallSkill++;
			}
		}
		
		for(; curSmallSkill<smallSkillButton.Length;++curSmallSkill)
			smallSkillButton[curSmallSkill].SetActive(false);
	}
	
	/// <summary>
	/// Assigns equipped items to the small item buttons. It skips any index whose used flag is true
	/// or that has no entry in equippedItemsUsed. Example: items [a, b, c] with used [false, true]
	/// put a on button 0. b is used and c has no flag, so every remaining button is hidden.
	/// </summary>
	public void SetupItemButton()
	{
		List<string> items = PlayerInventory.Instance.GetEquippedItems();
		int currentItem = 0;
		int curSmallItem = 0;
		for(;curSmallItem<smallItemButton.Length && currentItem < items.Count; ++currentItem)
		{
			if(currentItem < PlayerInventory.Instance.equippedItemsUsed.Count && !PlayerInventory.Instance.equippedItemsUsed[currentItem])
			{
				GameObject smallButton = smallItemButton[curSmallItem];
				smallButton.SetActive(true);
				smallButton.GetComponentInChildren<GUIItemButton>().itemID = items[currentItem];
				UISprite[] sprites = smallButton.GetComponentsInChildren<UISprite>();
				foreach (UISprite s in sprites) {
					if(s.name == "Sprite_Item")
					{
						// Only the sprite named Sprite_Item takes the item icon.
						s.spriteName = PlayerInventory.Instance.GetEquippedItemFromName(items[currentItem]).IconName;
					}
				}
				
				curSmallItem++;
			}
		}
		
		for(; curSmallItem<smallItemButton.Length;++curSmallItem)
			smallItemButton[curSmallItem].SetActive(false);
	}
	
	/// <summary>
	/// Builds both clip names from the prefix; for example, "Attack" gives AttackButtonGlow and
	/// AttackButtonFadeIn. It plays the glow, fades it in, and records the prefix as glowing.
	/// </summary>
	public void Glow(string glowID)
	{
		animation.Play(glowID+"ButtonGlow");
		animation[glowID+"ButtonFadeIn"].speed = 1;
		animation.Play(glowID+"ButtonFadeIn");
		isGlow[glowID]=true;
	}
	
	/// <summary>
	/// Reverses only the fade-in clip and does not touch the glow clip.
	/// </summary>
	public void UnGlow(string glowID)
	{
		if(isGlow.ContainsKey(glowID) && isGlow[glowID])
		{
			animation[glowID+"ButtonFadeIn"].speed = -1;
			animation[glowID+"ButtonFadeIn"].time = animation[glowID+"ButtonFadeIn"].length;
			animation.Play(glowID+"ButtonFadeIn");
			isGlow[glowID]=false;
		}
	}
}
