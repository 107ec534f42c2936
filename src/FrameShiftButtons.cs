/*
 * Forward and backward comic buttons play a click animation and start NextFrame or PrevFrame on
 * the ComicReadingScript of the object tagged "ComicCam". Each Update copies that script's
 * CurrentAnimation, LockControls and GameStart. From these it shows or hides the button's renderer
 * and collider.
 */
using UnityEngine;
public class FrameShiftButtons : MonoBehaviour {
	public GameObject CamCam;
	public bool ForwardButton;
	public bool BackWardButton;
	public bool NotVisible = false;
	public bool LockControls = false;
	public int CurrentAnimation;
	public bool Clicked = false;
	public Vector3 OriginalSize;
	public Vector3 ClickSize;
	public bool GameStart;
	public bool Override;

	public enum Trigger {OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease};
	public Trigger trigger;
	void OnClick()
	{
		if(enabled&&trigger==Trigger.OnClick)
		{		
			Debug.Log("Click");
			if(ForwardButton)
			{
				Clicked = true;
				animation["Click"].speed = 1;
				animation.Play("Click");
				StartCoroutine(CamCam.GetComponent<ComicReadingScript>().NextFrame(1));

			}
			else if(BackWardButton)
			{
				Clicked = true;
				animation["Click"].speed = 1;
				animation.Play("Click");
				// Speed -1 makes PrevFrame play the earlier clip backward from its end.
				StartCoroutine (CamCam.GetComponent<ComicReadingScript>().PrevFrame (-1));
			}
		}

	}

	void Start()
	{
		OriginalSize = gameObject.transform.localScale;
		CamCam = GameObject.FindGameObjectWithTag("ComicCam");
		
	}
	void Update () {
		CurrentAnimation = CamCam.GetComponent<ComicReadingScript>().CurrentAnimation;
		LockControls = CamCam.GetComponent<ComicReadingScript>().LockControls;
		GameStart = CamCam.GetComponent<ComicReadingScript>().GameStart;
		
		if(GameStart == true)
		{
			if(BackWardButton)
			{
				// In game mode the backward button is hidden, and Override stops the visibility
				// block below from showing it again.
				Override = true;
				gameObject.renderer.enabled = false;
				gameObject.collider.enabled = false;
			}
		}
		else if(GameStart == false && BackWardButton)
		{
			Override = false;
		}
		// Clicked stays true until ClickFunction runs, so visibility is frozen between a click and
		// that reset.
		if(Override == false && Clicked == false)
		{
			if(ForwardButton)
			{
				if(LockControls == false)
				{
					gameObject.renderer.enabled = true;
					gameObject.collider.enabled = true;
				}
		
				else if(LockControls == true)
				{
					gameObject.renderer.enabled = false;
					gameObject.collider.enabled = false;
				}
			}
			// At index 0 there is no earlier clip, so the backward button is hidden.
			if(CurrentAnimation == 0)
			{
				if(BackWardButton)
				{
					gameObject.renderer.enabled = false;
					gameObject.collider.enabled = false;
				}
			}
			else if(CurrentAnimation > 0)
			{
				if(BackWardButton)
				{
					if(LockControls == false)
					{
						gameObject.renderer.enabled = true;
						gameObject.collider.enabled = true;
					}
			
					else if(LockControls == true)
					{
						gameObject.renderer.enabled = false;
						gameObject.collider.enabled = false;
					}
				}
			}
		}
	}

	public void ClickFunction()
	{
		Clicked = false;
		animation["ClickAlphaReturn"].speed = 1;
		animation.Play("ClickAlphaReturn");
	}

}
