/*
 * A click sends a spell-selected message carrying AbilityId, which SetupSkillButton assigns.
 */
using UnityEngine;

public class GUIEventButton : MonoBehaviour {

	public string AbilityId;
	void OnClick()
	{
		EventMessageSystem.MessageEventEventCustomEvent.Send("CombatGUI:SpellSelected", AbilityId);
	}
}
