/*
 * Each OnClick message toggles the UIPanel on ObjectBox when trigger is OnClick, and Active
 * records the panel's state. Any other trigger value makes clicks do nothing.
 */
using UnityEngine;
public class ClickAbleObject : MonoBehaviour {
	
	public bool Active;
	public GameObject ObjectBox;
	public enum Trigger {OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease};
	public Trigger trigger;
	
	void OnClick()
	{
		if(enabled&&trigger==Trigger.OnClick)
		{
			if(Active)
			{
				ObjectBox.GetComponent<UIPanel>().enabled = false;
				Active = false;
			}
			else
			{
				if(!Active)
				{
					ObjectBox.GetComponent<UIPanel>().enabled = true;
					Active = true;
				}
			}
		}
	}

	void Start () {
	
	}
	void Update () {
	
	}
}
