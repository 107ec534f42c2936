/*
 * Plays the "Click" animation when pressed, if the component is enabled and its trigger is
 * OnPress. After 0.6 seconds it restores the scale captured in Start and clears Pressing.
 */
using UnityEngine;
using System.Collections;

public class ClickAnimation : MonoBehaviour 
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
	public Vector3 OriginalSize;
	public bool Pressing = false;
    
	public Trigger trigger = Trigger.OnPress;

	// Use this for initialization
	void Start () 
	{
		OriginalSize = this.transform.localScale;
	
	}



	public void OnPress()
	{
		// Pressing blocks repeat presses until ClickFunction clears it.
		if(enabled && trigger == Trigger.OnPress && !Pressing)
		{
			animation["Click"].speed = 1f;
			animation.Play("Click");
			Pressing = true;
			StartCoroutine(ClickFunction());
		
		}

	}

	public IEnumerator ClickFunction()
	{
		yield return new WaitForSeconds(.6f);
		if (Pressing)
		{
			gameObject.transform.localScale = OriginalSize;
			Pressing = false;
		}
		
		yield return null;
	}

}
