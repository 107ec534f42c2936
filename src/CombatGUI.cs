/*
 * Minimal combat GUI that listens on the event message system while its challenge runs. Initialize
 * registers the handlers and keeps the challenge. When a finished message arrives for that same
 * challenge, the handlers are unregistered and the object destroys its own game object. The static
 * strings are message names shared with the combat buttons.
 */
using UnityEngine;

public class CombatGUI : ChallengeGUI
{
	
		private Challenge challenge;
		public static readonly string MSG_PLAYERTURN = "Combat:PlayerTurn";
		public static readonly string MSG_ENTITYDAMAGED = "Combat:EntityDamaged";
		public static readonly string MSG_COMBATFINISHED = "Combat:CombatFinished";
		public static readonly string MSG_ACTIVEABILITYCHANGED = "Combat:ActiveAbilityChanged";
		public static readonly string MSG_FOLDOUTGUI = "Combat:FoldOutGUI";
		public static readonly string MSG_PLAYERLEVELUP = "PlayerLevelUp";
		public static readonly string MSG_FLEEATTEMPTED = "Combat:FleeAttempted";
		public static readonly string MSG_FLEERESPONSE = "Combat:FleeResponse";
		public static readonly string MSG_SPIRITCHANGED = "Combat:SpiritChanged";

		public override void Initialize (Challenge pchal)
		{
				// Without this call no handlers are registered, and CombatFinished never destroys
				// the object.
				EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler (MSG_PLAYERTURN, PlayerTurn);
				EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler (MSG_ENTITYDAMAGED, EntityDamaged);
				EventMessageSystem.MessageEventChallengeFinished.RegisterHandler (CombatFinished);
				challenge = pchal;
		}
	
		public override void ChallengeEnded (Challenge c, ChallengeOutcome outcome)
		{
		}
	
		private void CombatFinished (Challenge finishedChallenge, TriggerBase triggeredFrom, ChallengeOutcome outcome)
		{
				// Finished messages for other challenges are ignored and leave this GUI in place.
				if (finishedChallenge == challenge) {
						EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler (MSG_PLAYERTURN, PlayerTurn);
						EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler (MSG_ENTITYDAMAGED, EntityDamaged);
						EventMessageSystem.MessageEventChallengeFinished.UnregisterHandler (CombatFinished);
						Destroy (gameObject);
				}
		}
	
		private void EntityDamaged (object[] data)
		{
				// Expects the payload as taker, damager, then an int damage amount; any other
				// types fail these casts.
				CombatChallengeEntity taker = (CombatChallengeEntity)data [0];
				CombatChallengeEntity damager = (CombatChallengeEntity)data [1];
				int damage = (int)data [2];
				Debug.Log (damager.Name + " did " + damage + " damage to " + taker.Name);
		}
	
		private void PlayerTurn (object[] data)
		{
		}
	
		void OnGUI ()
		{
		}
}
