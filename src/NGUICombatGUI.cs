/*
 * Drives the combat button panel, spirit bar and health display in response to combat messages.
 * Initialize subscribes five handlers to the event message system, clears equipped item icons,
 * stores the challenge and seeds player health; ChallengeEnded removes the same handlers. During
 * combat, turn messages show or hide the big buttons and record the acting entity, fold-out
 * messages open skill, item and attack menus through the child ButtonManager, and spirit and
 * damage messages update their displays. The stored challenge supplies the camera used to place
 * floating damage numbers.
 */
using UnityEngine;

public class NGUICombatGUI : ChallengeGUI
{
    public GameObject bigButtons;
    public SpiritBar thisSpiritBar;
    public ButtonManager buttonManager;
    /// <summary>
    /// Set on every turn message; the SKILL fold-out builds its skill buttons from it, so a turn
    /// message must arrive before skills are opened.
    /// </summary>
    private CombatChallengeEntity activeEntity;
  
    //Just to be compatible with ChallengeGUI
    protected Challenge challenge { get; set; }

    public override void Initialize(Challenge pchal)
    {
    	//Register Event handlers
        EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler(CombatGUI.MSG_PLAYERTURN, new CustomEvent(this.PlayerTurn));
        EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler(CombatGUI.MSG_ACTIVEABILITYCHANGED, new CustomEvent(this.ActiveAbilityChanged));
        EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler(CombatGUI.MSG_FOLDOUTGUI, new CustomEvent(this.FoldOutButtons));
        EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler(CombatGUI.MSG_SPIRITCHANGED, new CustomEvent(this.SpiritChanged));
        EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler(CombatGUI.MSG_ENTITYDAMAGED, new CustomEvent(EntityDamaged));
		
		//Make sure all the sprite icons are unequipped.
		PlayerInventory.Instance.ResetEquippedItems();

		//Save challenge until needed.
        this.challenge = pchal;
		// Only combat challenges carry entities with hit points, so other challenge types skip
		// health seeding; a null challenge also fails this test.
		if(typeof(CombatChallenge).IsInstanceOfType(pchal))
		{
		    CombatChallenge combatChallenge = (CombatChallenge)pchal;
		    
		    CombatGUIUpdater updater = this.GetComponent<CombatGUIUpdater>();
		    foreach(CombatChallengeEntity e in combatChallenge.Entities)
		    {
			  if(!e.IsAI)
			  {
			     // Only player-controlled entities get a health display, keyed by entity name, the
			     // same key EntityDamaged later uses for updates.
			     int maxHP = e.GetComponent<CombatChallengeEntityCombatData>().MaxHitpoints;
			     int hp = e.GetComponent<CombatChallengeEntityCombatData>().Hitpoints;
			    //update entity name and Hp
			     updater.UpdateMaxHealth(e.Name, maxHP);
			     updater.SetHealthDirectly(e.Name, hp);
			  } 
		    }  
		}
    }

    public override void ChallengeEnded(Challenge c, ChallengeOutcome outcome)
    {
        // Fresh delegates over the same instance methods compare equal to the ones built in
        // Initialize, which lets these calls match the handlers registered there.
        EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler(CombatGUI.MSG_PLAYERTURN, new CustomEvent(this.PlayerTurn));
        EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler(CombatGUI.MSG_ACTIVEABILITYCHANGED, new CustomEvent(this.ActiveAbilityChanged));
        EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler(CombatGUI.MSG_FOLDOUTGUI, new CustomEvent(this.FoldOutButtons));
        EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler(CombatGUI.MSG_SPIRITCHANGED, new CustomEvent(this.SpiritChanged));      
    	EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler(CombatGUI.MSG_ENTITYDAMAGED, new CustomEvent(EntityDamaged));

    }

    void Update() 
    {
    	//If buttonmanager is null, fetch it from the children.
        if(buttonManager == null)
        {
            // Filled lazily from the children when not assigned, because GreyOutButton and
            // UnGreyOutButton use this field rather than searching.
            buttonManager = gameObject.GetComponentInChildren<ButtonManager>();
        }
    }

    private void ActiveAbilityChanged(object[] data)
    {
        // Collapsing all menus and clearing every glow first means the Attack glow below is
        // applied to a reset panel.
        EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_FOLDOUTGUI, new object[]{"NONE"});
        string abilityId = (string)data[0];
        if (abilityId == "ATTACK")
        {
            gameObject.GetComponentInChildren<ButtonManager>().Glow("Attack");
        }
    }

    private void PlayerTurn(object[] data)
    {
        var entity = (CombatChallengeEntity)data[0];

        if (!entity.IsAI)
        {
            DisplayAbilities(entity);
        }
        else
        {
            HideAbilities();
        }

        this.activeEntity = entity;
    }

    private void HideAbilities()
    {
        bigButtons.SetActive(false);
    }

    private void DisplayAbilities(CombatChallengeEntity combatChallengeEntity)
    {
        bigButtons.SetActive(true);
    }

    public void SwapToAttack()
    {
		//Reuse the FoldOut-button-method to make the swap compatible with upcoming features.
        FoldOutButtons(new object[]{"ARROWRIGHT"});
    }

    public void SwapToDefend()
    {
		//Reuse the FoldOut-button-method to make the swap compatible with upcoming features.
        FoldOutButtons(new object[]{"ARROWLEFT"});
    }

    /// <summary>
    /// Maps a command string to a ButtonManager action; unrecognised strings do nothing, and a
    /// missing ButtonManager returns before the string is read.
    /// </summary>
    private void FoldOutButtons(object[] data)
    {
        ButtonManager bManager = gameObject.GetComponentInChildren<ButtonManager>();
        if (!bManager)
        {
            return;
        }
        switch ((string)data[0])
        {
            case "ATTACK":
                bManager.ShowAttack();
                break;
            // Skill buttons are rebuilt for the entity recorded by the last turn message before
            // being shown.
            case "SKILL":
                bManager.SetupSkillButton(this.activeEntity);
                bManager.ShowSkills();
                break;
            case "ITEM":
                bManager.SetupItemButton();
                bManager.ShowItems();
                break;
            case "ARROWLEFT":
                bManager.GoDefend();
                break;
            case "ARROWRIGHT":
                bManager.GoAttack();
                break;
            // NONE collapses both menus and removes the glow from all three main buttons.
            case "NONE":
                bManager.HideSkills();
                bManager.HideItems();
                bManager.UnGlow("Attack");
                bManager.UnGlow("Skills");
                bManager.UnGlow("Item");
                break;
        }
    }
	
	//Taking Buttons out of action
	public void GreyOutButton(string buttonID)
	{
		Debug.Log(buttonID);
		buttonManager.GreyOutButton(buttonID);
	}
	
	public void UnGreyOutButton(string buttonID)
	{
		buttonManager.UnGreyOutButton(buttonID);
	}
	
	//Undo what it says on the tin
	public void RemoveAllGlow()
	{
		var bManager = this.gameObject.GetComponentInChildren<ButtonManager>();
		if(bManager != null)
		{
			bManager.UnGlow("Attack");
			bManager.UnGlow("Skills");
			bManager.UnGlow("Item");
		}	
	}

    private void SpiritChanged(object[] data)
    {
        // The payload is unboxed straight to int, so the sender must box an int; any other numeric
        // type throws.
        thisSpiritBar.SetSpiritValue((int) data[0]);
    }
	
	private void EntityDamaged(object[] data)
	{
		CombatChallengeEntity hurtEntity = (CombatChallengeEntity)data[0];
		// Only player entities have health bars, matching the seeding in Initialize.
		if(hurtEntity.IsAI == false)
		{
		  //call updater with values
		  this.GetComponent<CombatGUIUpdater>().UpdateCurrentHealth(hurtEntity.Name, hurtEntity.CombatStats.Hitpoints);
		}
	}

	/// <summary>
	/// Viewport coordinates run from 0 to 1 and are remapped to -1 to 1 around the centre, so
	/// viewport (0.75, 0.25) becomes (0.5, -0.5), and depth is dropped.
	/// </summary>
	public void NewDamageNumber(string message, CombatChallengeEntity target, Color messageColor, float messageSize)
	{
		//Convert world point to viewport point
			Vector3 messagePos = challenge.ViewportCamera.WorldToViewportPoint(target.transform.position);
			//Convert viewport point to OpenGL standard
			messagePos.x = (messagePos.x - 0.5f) * 2.0f;
			messagePos.y = (messagePos.y - 0.5f) * 2.0f;
			messagePos.z = 0f;
        
		GetComponentInChildren<DamageNumbers>().NewDamageNumber(message , messagePos, messageSize, messageColor);
	}

    /// <summary>
    /// Shows or hides the flee button
    /// </summary>
    /// <param name="showIt"></param>
	public void ShowFleeButton(bool showIt)
	{
	    ButtonManager bManager = gameObject.GetComponentInChildren<ButtonManager>();
	    if (showIt)
		  bManager.ShowFlee();
        else
          bManager.HideFlee();
	}
}
