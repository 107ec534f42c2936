/*
 * Runs a turn-based fight among the CombatChallengeEntity components under this object, driven by
 * a per-frame state machine in Update. InternalStartChallenge gathers and resets the fighters and
 * sets INITIALIZING. Update then picks the next living, unstunned fighter, pauses one second for
 * AI-side fighters, and waits for their AI or for the player's ability choice and clicked targets.
 * A chosen ability becomes currentContext through SpellSelected or the item selectors.
 * ExecuteContext lets challenge scripts veto it and runs it with OnFinishedAbility as callback,
 * which either repeats the turn or moves to TURN_ENDING, where win and loss are checked. Hits
 * reported through each entity's OnDamaged reach EntityDamaged for damage text, animation and
 * script notices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[AddComponentMenu("Systems/Challenge/Combat")]
public class CombatChallenge : Challenge {

    /// <summary>
    /// States of the turn cycle. Update acts on INITIALIZING, the two *_TURN_INIT states, AI_TURN,
    /// PLAYER_TURN and TURN_ENDING. AI_TURN_INIT_PAUSE only waits for AIPause, and FINISHING and
    /// PAUSED have no case, so the fight stands still in them.
    /// </summary>
    public enum CombatChallengeState{
        INITIALIZING,
        AI_TURN_INIT,
        PLAYER_TURN_INIT,
        AI_TURN_INIT_PAUSE,
        AI_TURN,
        PLAYER_TURN,
        TURN_ENDING,
        FINISHING,
        PAUSED
        
    }

    /// <summary>
    /// Fighters in turn order. InternalStartChallenge appends child entities not yet listed, so
    /// entries already in the list keep their place ahead of newly found ones.
    /// </summary>
    public List<CombatChallengeEntity> Entities = new List<CombatChallengeEntity>();
    /// <summary>
    /// Index into Entities of the fighter whose turn it is. -1 means no turn has begun;
    /// INITIALIZING increments before use, so the first turn goes to index 0.
    /// </summary>
    private int activeEntityIndex = 0;
    /// <summary>
    /// FINISHING has no Update case, so nothing advances until InternalStartChallenge sets
    /// INITIALIZING.
    /// </summary>
    public CombatChallengeState State = CombatChallengeState.FINISHING;

    public ActiveEntityMarker ActiveEntityMarker;

    /// <summary>
    /// Null before the first turn (index -1); otherwise the entry at activeEntityIndex, whether
    /// alive or not.
    /// </summary>
    public CombatChallengeEntity ActiveEntity {
        get {
            if (activeEntityIndex < 0) {
                return null;
            }
            return Entities[activeEntityIndex];
        }
    }

	protected override void InternalStartChallenge(bool isRestart) {

        // Set to -1 so that the first increment in INITIALIZING lands on index 0.
        activeEntityIndex = -1;

        // Looked up only when none was assigned; every use below checks the marker first, so it
        // may stay missing.
        if(!ActiveEntityMarker)
        {
            ActiveEntityMarker = GetComponentInChildren<ActiveEntityMarker>();
        }

        //Combat features
        var entities = GetComponentsInChildren<CombatChallengeEntity>();
        foreach (var entity in entities) {
            // Plain assignment replaces any earlier handler, so a restart never hooks
            // EntityDamaged twice.
            entity.OnDamaged = EntityDamaged; 
            // Initialize loads party stats by name before the hitpoint rules below, so those rules
            // decide the final hitpoints.
            entity.Initialize(this);

            // Keeps a restart from listing the same fighter twice.
            if (!Entities.Contains(entity)) {
                Entities.Add(entity);
            
            }

            // AI foes always start at full health, while player fighters carry the hitpoints saved
            // on the party between fights; one with no saved character keeps its own.
            if (entity.IsAI)
            {
                entity.CombatStats.Hitpoints = entity.CombatStats.MaxHitpoints;
            }
            else if (PlayerTeam.Instance.GetCharacter(entity.Name))
            {
                entity.CombatStats.MaxHitpoints = PlayerTeam.Instance.GetCharacter(entity.Name).MaxHitpoints;
                entity.CombatStats.Hitpoints = PlayerTeam.Instance.GetCharacter(entity.Name).Hitpoints;
            }

            // Defending and stun flags from an earlier fight are cleared, and idle plays at once
            // with no queue and no crossfade.
            entity.IsDefending = false;
            entity.IsStunned = false;
            entity.PlayIdleAnimation(false, 0f);
        }

        //Gui
        if (Gui != null) {
            Debug.Log("Initializing gui");
            Gui.Initialize(this);
        }

        // Update picks the first fighter on its next run.
        State = CombatChallengeState.INITIALIZING;
	}

    /// <summary>
    /// Handler for SelectItem, with the item name in data[0]. It only prepares an item context for
    /// the active fighter and executes nothing; EntityClicked later adds targets and runs the
    /// context once it reports finished.
    /// </summary>
    void ItemSelected(object[] data)
    {
		currentContext = AbilityData.Instance.GetAbility("ITEM").GetContext(ActiveEntity); 
		ItemAbilityContext itemContext = currentContext as ItemAbilityContext;
		itemContext.Item = PlayerInventory.Instance.GetEquippedItemFromName((string)data[0]); 
		Debug.Log (itemContext.Item.UUID + " selected");
        
    }
    /// <summary>
    /// Wraps the id in the one-element array whose data[0] the handlers read.
    /// </summary>
    public void SelectAbility(string id)
    {
        SpellSelected(new object[] { id });
    }
    public void SelectItem(string id)
    {
        ItemSelected(new object[] { id });
    }
	/// <summary>
	/// Like ItemSelected, but it picks the equipped item by its index and also shows the item's
	/// description in the popup.
	/// </summary>
	public void SelectItemFromIndex(int index)
	{
		currentContext = AbilityData.Instance.GetAbility("ITEM").GetContext(ActiveEntity);
		ItemAbilityContext itemContext = currentContext as ItemAbilityContext;
		itemContext.Item = PlayerInventory.Instance.GetEquippedItemFromIndex (index); 
		Debug.Log (itemContext.Item.UUID + " selected");
		ItemAbilityContext ContextCast = (ItemAbilityContext) currentContext;
		if(ContextCast != null)
		{
			ItemPopupHandler.Instance.PureDisplay(ContextCast.Item.Description);
		}
		
	}
    /// <summary>
    /// Builds the active fighter's context for the chosen ability and keeps it as currentContext,
    /// which EntityClicked fills with targets during PLAYER_TURN_INIT.
    /// </summary>
    void SpellSelected(object[] data)
    {

        Debug.Log("Selected ability for challenge: " + name + " " + data[0]);

        string spellID = (string)data[0];
        currentContext = AbilityData.Instance.GetAbility(spellID).GetContext(ActiveEntity);
        currentContext.Challenge = this;
        currentContext.Caster = ActiveEntity;
        // A spell id the context already carries is kept; only an empty one gets the requested id.
        if(currentContext.SpellId == String.Empty)
        {
            currentContext.SpellId = spellID;
        }



        // The ability is looked up again by the context's id, which differs from spellID when the
        // context brought its own.
        Ability ability = AbilityData.Instance.GetAbility(currentContext.SpellId);
        // Only abilities in the SPELLS group show a description popup here.
        if(ability.Group == AbilityGroup.SPELLS)
        {
            ItemPopupHandler.Instance.PureDisplay(ability.Description);
        }
       
        // A context that is finished before any click runs at once; otherwise it waits for
        // targets.
        if (currentContext.IsFinished) {
            ExecuteContext(currentContext);
        }

        // Scripts hear of player choices here; AI choices reach them through AISpellSelected,
        // called from ExecuteContext.
        ChallengeScripts.ForEach(x => x.AbilitySelected(currentContext));
    }

    void AISpellSelected(AbilityContext context) {
        ChallengeScripts.ForEach(x => x.AbilitySelected(context));
    }

    /// <summary>
    /// Hooked as every fighter's OnDamaged, so amount is already reduced by buffs and defense. The
    /// text scale is twice the hit's share of max hitpoints, clamped to 0.5..1.25. For example, 10
    /// of 100 gives 0.2, raised to 0.5; 40 of 100 gives 0.8; 80 of 100 gives 1.6, capped at 1.25.
    /// </summary>
    void EntityDamaged(CombatChallengeEntity e, CombatChallengeEntity by, int amount) {
		// The float casts avoid integer division, which would give 0 for any hit smaller than max
		// hitpoints.
		float perc = (float)amount / (float)e.CombatStats.MaxHitpoints; 
		perc = Mathf.Clamp(perc * 2f,0.5f,1.25f);
        GetGUI<IpadChallengeGUI>().DamageText(amount.ToString(), e, Color.white, perc);
        // Both branches send the same MSG_ENTITYDAMAGED. Only the animation and the script
        // callback (EntityKilled or EntityDamaged) differ.
        if (!e.IsAlive) {

            e.PlayDeathAnimation();
            ChallengeScripts.ForEach(x => x.EntityKilled(e, by));

            EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_ENTITYDAMAGED, new object[] { e, by, amount });

        } else {

            e.PlayDamageTakenAnimation();
            ChallengeScripts.ForEach(x => x.EntityDamaged(e, by, amount));
            EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_ENTITYDAMAGED, new object[] { e, by, amount });

        }

    }

    void Update() {

        if (!IsStarted) {

            return;
        }

        
        // Each case runs once per frame. Waiting states repeat their case until a callback,
        // coroutine or EndTurn changes State.
        switch (State) {
                
            case CombatChallengeState.INITIALIZING:

                // Tries at most one full lap past the last fighter. Dead fighters are passed over.
                // A living stunned fighter loses this turn, has its stun cleared, and the search
                // moves on. The first living unstunned fighter ends the loop. With three fighters
                // and index 2, the next one tried is 0. If none qualifies, the last fighter tried
                // keeps the turn.
                for (int i = 0; i < Entities.Count; i++) {

                    activeEntityIndex++;
                    if (activeEntityIndex >= Entities.Count) {
                        activeEntityIndex = 0;
                    }

                    if (ActiveEntity.IsAlive) {

                        //Stunned check, skip the turn if stunned
                        if (ActiveEntity.IsStunned) {
                            GetGUI<IpadChallengeGUI>().DamageText("No longer stunned", ActiveEntity, Color.white, 0.5f);
                            ActiveEntity.IsStunned = false;
                        } else {
                            SoundManager.Instance.GetManager("UI").PlayClip("endturn5");
                            // Leaves the for loop only; the rest of the case still runs.
                            break;
                        }

                    }

                }
                // Drops the previous fighter's context, so clicks do nothing until the new fighter
                // picks an ability.
                currentContext = null;


                State = CombatChallengeState.PLAYER_TURN_INIT;
                //Check if new active entity is AI, if it is we pause and run its turn
                if (ActiveEntity.IsAI) {
                    State = CombatChallengeState.AI_TURN_INIT_PAUSE;
                    StartCoroutine(AIPause());
                }

                //if checks wether it was set previously by the ai method.
                if (State == CombatChallengeState.PLAYER_TURN_INIT) {
                    // A player-side fighter with an AI component is driven by that AI instead of
                    // by clicks.
                    if (!ActiveEntity.AI) {
                        //No AI handles input
                        InputEnabled = true;
                        GetGUI<IpadChallengeGUI>().ButtonManager.TemporaryUnhide();

                        // Flee is offered only when every living AI-side fighter is stunned and
                        // the challenge allows fleeing.
                        if (AllAIStunned() && CanFlee) {
                            GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.PopIn();
                        } else {
                            GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.Hide();
                        }

                    } else {
                        //Has an AI, AI handles this
                        InputEnabled = false;

                    }
                }

                // These notices and StartOfTurn go out for AI-side fighters too, at the moment
                // their pause begins.
                EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_PLAYERTURN, new object[] { ActiveEntity });

                ChallengeScripts.ForEach(x => x.NewTurn(ActiveEntity));
                ActiveEntity.StartOfTurn();
                break;

            case CombatChallengeState.AI_TURN_INIT_PAUSE:
                break;

            // DoTurn is called on every frame the state stays AI_TURN_INIT, until ExecuteContext
            // or EndTurn changes State. An AI-side fighter with no AI component simply ends its
            // turn.
            case CombatChallengeState.AI_TURN_INIT:
                if(ActiveEntityMarker) {ActiveEntityMarker.Enable(ActiveEntity); }

                Debug.Log("AI turn init");

                if(ActiveEntity.AI) {
                    ActiveEntity.AI.DoTurn();

                } else {
                    State = CombatChallengeState.TURN_ENDING;
                }
                break;

            case CombatChallengeState.PLAYER_TURN_INIT:

                if(ActiveEntityMarker) {ActiveEntityMarker.Enable(ActiveEntity); }

                // Player-side fighters with an AI component are likewise driven by DoTurn every
                // frame until State changes.
                if (ActiveEntity.AI) {

                    ActiveEntity.AI.DoTurn();

                } else {

                    // check for collision
                    if (Input.GetMouseButtonDown(0) && InputEnabled) {
                        if (Camera.rect.height >= 0) {
                            Ray ray = Camera.ScreenPointToRay(Input.mousePosition);
                            RaycastHit hit;
                            var wasHit = Physics.Raycast(ray, out hit, 50); // limit the distance as needed (optional)
                            if (wasHit) {
                                GameObject hitObject = hit.collider.gameObject;
                                CombatChallengeEntity entity = hitObject.GetComponent<CombatChallengeEntity>();
                                if (entity != null) {
                                    EntityClicked(entity); 
                                }
                            }
                        }
                    }




                }
                break;

            // Waits here while the AI's ability plays; OnFinishedAbility moves the state on.
            case CombatChallengeState.AI_TURN:

                if(ActiveEntityMarker) {ActiveEntityMarker.Disable(); }

            break;
            case CombatChallengeState.PLAYER_TURN:

                InputEnabled = false;

                if(ActiveEntityMarker) {ActiveEntityMarker.Disable(); }

                // currentContext is set here, since only ExecuteContext enters PLAYER_TURN.
                // Buttons are hidden only for abilities that use the turn, so a free action leaves
                // them on screen.
                if(currentContext.UsesTurn)
                {
                    GetGUI<IpadChallengeGUI>().ButtonManager.TemporaryHide();
                }

                break;
            case CombatChallengeState.TURN_ENDING:
                // Resets the context that just finished, then decides the fight.
                if(currentContext != null)
                {
                    currentContext.Reset();
                }
                //WIN LOSE CHECK
                var numEntitiesAI = Entities.FindAll(x => (x.IsAlive == true && x.IsAI == true)).Count;
                //Player wins if all AI are dead
                if (numEntitiesAI <= 0) {

                    ChallengeScripts.ForEach(x => x.AllAIDead());
                    EndChallenge(ChallengeOutcome.PLAYER_WIN);
                    State = CombatChallengeState.FINISHING;

                } else //Player loses if all Players are dead
                    {
                    // Only living player-side fighters without an AI component count here, so
                    // AI-driven allies alone cannot prevent a loss.
                    var numEntitiesPlayer = Entities.FindAll(x => (x.IsAlive == true && x.IsAI == false && x.AI == null)).Count;
                    if (numEntitiesPlayer <= 0) {
                        ChallengeScripts.ForEach(x => x.AllPlayerDead());
                        EndChallenge(ChallengeOutcome.PLAYER_LOSS);
                        State = CombatChallengeState.FINISHING;
                    } else {
                        // Both sides still stand, so the next frame picks the next fighter.
                        State = CombatChallengeState.INITIALIZING;
                        break;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// True when every living AI-side fighter is stunned, and also when none is alive. It logs the
    /// first fighter found unstunned.
    /// </summary>
    private bool AllAIStunned() {
        foreach (CombatChallengeEntity e in Entities) {
            if (!e.IsAlive) { continue; }
            if (!e.IsAI) { continue; }
            if (!e.IsStunned) {
                Debug.Log("Not Stunned: " + e.Name + " " + e.transform.position);
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Holds AI_TURN_INIT_PAUSE for one second of scaled time, then lets Update start the AI turn.
    /// </summary>
    IEnumerator AIPause()
    {
        yield return new WaitForSeconds(1f);
        State = CombatChallengeState.AI_TURN_INIT;
    }

    /// <summary>
    /// Every click is broadcast. It becomes a target only on a player-side turn still in
    /// PLAYER_TURN_INIT with a context chosen, and the context runs as soon as it reports finished.
    /// </summary>
    void EntityClicked(CombatChallengeEntity combatChallengeEntity)
    {
        
        EventMessageSystem.MessageEventEventCustomEvent.Send("Combat:Entity:Clicked", new object[] { combatChallengeEntity });
        if (!ActiveEntity.IsAI && State == CombatChallengeState.PLAYER_TURN_INIT && currentContext != null)
        {
            Debug.Log(currentContext.SpellId);
            currentContext.AddTarget(combatChallengeEntity);
            if (currentContext.IsFinished)
            {
                ExecuteContext(currentContext);
            }
        }
    }

    /// <summary>
    /// FINISHING has no Update case, so turn handling stops; the GUI is told after the base call.
    /// </summary>
    public override void EndChallenge(ChallengeOutcome outcome) {
        State = CombatChallengeState.FINISHING;
        base.EndChallenge(outcome);
        if (Gui != null) {
            Gui.ChallengeEnded(this, outcome);
        }
    }

    /// <summary>
    /// Callback given to every Execute. A turn-using ability ends the turn; any other returns to
    /// PLAYER_TURN_INIT with input on, so the same fighter acts again. An item is consumed only
    /// after its ability has finished.
    /// </summary>
    private void OnFinishedAbility(AbilityContext usedAbility) {

        if (usedAbility.UsesTurn) {
            State = CombatChallengeState.TURN_ENDING;
        } else {
            InputEnabled = true;
            State = CombatChallengeState.PLAYER_TURN_INIT;

        }


        if (usedAbility is ItemAbilityContext) {
            PlayerInventory.Instance.UseItem((usedAbility as ItemAbilityContext).Item);
        }
        Debug.Log(State);
    }

    /// <summary>
    /// Accepted only from the active fighter while its turn is still in AI_TURN_INIT or
    /// PLAYER_TURN_INIT. Calls during the pause, while an ability plays, or from other fighters are
    /// ignored.
    /// </summary>
    public void EndTurn(CombatChallengeEntity combatChallengeEntity) {
        if (ActiveEntity == combatChallengeEntity) {
            if (State == CombatChallengeState.AI_TURN_INIT || State == CombatChallengeState.PLAYER_TURN_INIT) {
                State = CombatChallengeState.TURN_ENDING;
            }

        }
    }

    /// <summary>
    /// Returns the first fighter whose name matches without regard to case ("Hero" finds "hero"),
    /// or null if none does.
    /// </summary>
    public CombatChallengeEntity GetEntity(string pname) {
        foreach (var entity in Entities) {
            if (entity.Name.ToLower() == pname.ToLower()) {
                return entity;
            }
        }

        return null;
    }

    /// <summary>
    /// Context of the ability being chosen or played; each new turn clears it.
    /// </summary>
    AbilityContext currentContext = null;
	/// <summary>
	/// Shared by the player and AI paths. The turn state follows the active fighter's side, not the
	/// caster's.
	/// </summary>
	public void ExecuteContext(AbilityContext abilityContext) {
        if (abilityContext == null) {
            return;
        }

        if (abilityContext.Challenge == null) {
            abilityContext.Challenge = this;
        }
        currentContext = abilityContext;
        // Player choices were already announced in SpellSelected, so only AI casts are announced
        // here.
        if(abilityContext.Caster.IsAI) {
            AISpellSelected(abilityContext);
        }
        Debug.Log("Executing "+abilityContext.SpellId+" with targetcount: "+abilityContext.TargetCount);

        //Sets turn state
        if (ActiveEntity.IsAI) {
            State = CombatChallengeState.AI_TURN;
        } else {
            State = CombatChallengeState.PLAYER_TURN;
        }

        //Extend ChallengeScript and add it as a component on the "Challenge Extensions" gameobject if
        //you want to mod a challenge scene on a script by script basis.

        bool result = true;
        // Every script is asked, even after one refuses; any false stops Execute.
        foreach(var challengeScript in ChallengeScripts) {
			if(!challengeScript.ExecutingContext(abilityContext)) { 
				result = false;
			}
        }

        if(result) { 
			// OnFinishedAbility decides what follows once the ability completes.
			abilityContext.Execute(OnFinishedAbility);
		}
    }

    /// <summary>
    /// Writes hitpoints and stats of player fighters back to the saved party; fighters with no
    /// party entry are skipped. Buffs still on are taken off first, so their gains are not kept.
    /// </summary>
    public void SaveCharacterStats() {
        foreach (var entity in Entities) {
            if (entity.IsAI) {
                continue;
            } else {
                var character = PlayerTeam.Instance.GetCharacter(entity.Name);
                if (character) {
                    entity.GetBuffs().ForEach(x => x.Remove());
                    entity.CombatStats.Save(character);
                }

            }

        }
    }

    /// <summary>
    /// Message handler; its payload is ignored.
    /// </summary>
    void FleeAttempted(object[] data)
    {
        TryFlee();
    }

    /// <summary>
    /// Fleeing succeeds only in PLAYER_TURN_INIT. Either way the answer goes out as
    /// MSG_FLEERESPONSE with true or false.
    /// </summary>
    public override void TryFlee()
    {
        if (State == CombatChallengeState.PLAYER_TURN_INIT)
        {
            EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_FLEERESPONSE, new object[] { true });
            EndChallenge(ChallengeOutcome.PLAYER_FLEE);
        }
        else
        {
            EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_FLEERESPONSE, new object[] { false });
        }

    }
}
