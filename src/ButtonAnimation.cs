/*
 * Toggles a button's press animation: while enabled with trigger OnPress, the first press plays
 * the named clip forward and the next plays it backward, alternating on each press.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour {
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public string ButtonClick = "IndexClick";
	public Trigger trigger = Trigger.OnPress;
	private bool MouseDown;
	
	void OnPress () {
		if (enabled && trigger == Trigger.OnPress) {
			if(!MouseDown)
			{
				animation[ButtonClick].speed = 1.0f;
				animation.Play(ButtonClick);
				MouseDown = true;
			}
			else if (MouseDown)
			{
				// Starting at the clip's length makes the reversed playback run from the last
				// frame back to the first instead of from frame zero.
				animation[ButtonClick].time = animation[ButtonClick].length;
				animation[ButtonClick].speed = -1.0f;
				animation.Play(ButtonClick);
				MouseDown = false;
			}
		}
	}

}
