/*
 * On click, logs its scene path and sends the fold-out message with ButtonId as the payload, so
 * receivers can tell the buttons apart.
 */
using UnityEngine;

public class FoldOutButton : MonoBehaviour {
	public FoldOutButton()
	{
		
	}
	
	public string ButtonId;

	void OnClick()
	{
		Debug.Log(ButtonId + " " + LAHelpers.GetGameObjectPath(gameObject));
		EventMessageSystem.MessageEventEventCustomEvent.Send(CombatGUI.MSG_FOLDOUTGUI, ButtonId);
    }
}
