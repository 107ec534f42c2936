/*
 * Picks a menu character on click by storing its name as the selected player, and moves the visual
 * highlight from the previously chosen button to this one through the static currentButton that
 * all instances share.
 */
using UnityEngine;

public class CharacterMenuSelect : MonoBehaviour {
	
	public string characterToChoose = "Nate";
	public static CharacterMenuSelect currentButton;
	
	public void ActivateMe()
	{
		OnClick();
	}
	
	void OnClick()
	{
		Debug.Log("Choosing "+characterToChoose);
		MenuScreen.playerSelected = characterToChoose;
		// playerSelected is set even for an empty name, but the highlight moves only for a
		// non-empty name on a different button, so clicking the current button again changes
		// nothing visible.
		if (characterToChoose != string.Empty && currentButton != this)
		{
			if (currentButton != null)
			{
				// The old button is lowered by undoing the raise it got when chosen: sprite depth
				// down 5, grey tint, and 0.005 back along z.
				currentButton.GetComponent<UISprite>().depth -= 5;
				currentButton.GetComponent<UISprite>().color = Color.grey;
				Vector3 pos = currentButton.transform.localPosition;
				pos.z += 0.005f;
				currentButton.transform.localPosition = pos;
			}
			currentButton = this;
			currentButton.GetComponent<UISprite>().depth += 5;
			currentButton.GetComponent<UISprite>().color = Color.white;
			Vector3 raisedPos = currentButton.transform.localPosition;
			raisedPos.z -= 0.005f; 
			currentButton.transform.localPosition = raisedPos;
		}
		
	}
}
