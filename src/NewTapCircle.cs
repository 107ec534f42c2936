/*
 * Runs a single timed tap prompt: a white ring shrinks to nothing over lifeTime while the zone
 * sprite fades in, and a click or Space press is judged by how far the timer has run. A tap
 * between 50% and 65% of lifeTime reports INNER, plays a combo sound and fades out before the
 * object is destroyed; other taps report FAILED unless CanFail is off, in which case they are
 * ignored. Letting the timer reach lifeTime also reports FAILED. PauseAt can hold the timer at a
 * fraction, leaving the circle waiting for a tap.
 */
using UnityEngine;
using System.Collections;

public class NewTapCircle : MonoBehaviour 
{
	public GameObject whiteRing;
	public GameObject Zone;
	public UILabel CenterLabel;
	[System.NonSerialized]
	public float lifeTime = 2f;

	private bool wasActivated = false;
	private float targetAlpha = 0f;
	private float myTime = 0f;
	
	public string CircleId;
	public TapCircleTapped OnTap;
	
	public float fadeInTime = 0.1f;
	public float fadeOutTime = 0.2f;

	public float PauseAt = 0f; //Pauses the circle at the specified progress. 0 disables pausing.

	public int soundNum = 1;

	public bool CanFail = true;

	/// <summary>
	/// Sets the center text of the TapCircle.
	/// This will hide the CenterLabel if it is empty.
	/// </summary>
	/// <param name="value">Value</param>
	public void SetCenterText(string value)
	{
		if(string.IsNullOrEmpty(value))
		{
			this.CenterLabel.enabled = false;
		}
		else
		{
			this.CenterLabel.text = value;
			this.CenterLabel.enabled = true;
		}
	}

	public void SetupCircle (Vector3 viewportPos)
	{
		SetCenterText(string.Empty);
		this.transform.localRotation = Quaternion.identity;
		this.transform.localScale = new Vector3(0.75f,1.0f,1.0f);
		this.transform.localPosition = viewportPos;
		
		// The fade-in takes a tenth of lifeTime, so a 2 s circle fades in over 0.2 s.
		fadeInTime = lifeTime * 0.1f;
		
		// The authored zone alpha is kept as the fade-in target before the sprite is reset to half
		// opacity.
		targetAlpha = Zone.GetComponent<UISprite>().alpha;
		
		Zone.GetComponent<UISprite>().alpha = 0.5f;
		
	}
	
	public void Init () 
	{
		this.myTime = 0;
		this.wasActivated = false;
	}
	
	void Update () 
	{
		if(wasActivated)
		{
			return;
		}
		if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
		{
			ActivateMe();
			return;
		}
		
		
		float progress = myTime / lifeTime;
		
		// With PauseAt 0.8 and lifeTime 2, myTime is pinned at 1.6 each frame, so progress never
		// reaches 1 and only a tap ends the circle.
		if(progress >= PauseAt && PauseAt > 0)
		{
			myTime = lifeTime * PauseAt;
			progress = PauseAt;
		}
		
		
		whiteRing.transform.localScale = new Vector3((1f - myTime / lifeTime), (1f - myTime / lifeTime),1f);
		Zone.GetComponent<UISprite>().alpha = Mathf.Lerp(0.5f, targetAlpha, myTime / fadeInTime);
		
		if(progress >= 1f)
		{
				
				if(OnTap != null)
				{
					OnTap(this.CircleId, TapCircleResult.FAILED);
				}

				Destroy(this.gameObject);

				return;
				
		}
		
		
		myTime += Time.deltaTime;
		
	}
	
	void ActivateMe()
	{
		switch(CurrentColorState())
		{
			case 0:
			{
				SoundManager.Instance.GetManager("UI").PlayClip("combo_"+soundNum, 0.5f);
				Debug.Log("Tapped in Inner id:"+CircleId);
				if(OnTap != null)
				{
					OnTap(this.CircleId, TapCircleResult.INNER);
				}
				StartCoroutine(FadeOut(0));
				Destroy(this.gameObject, 0.5f);
				wasActivated = true;
			}
			break;
			case 3:
			{
				if(CanFail)
				{
					if(OnTap != null)
					{
						OnTap(this.CircleId, TapCircleResult.FAILED);
					}
					Destroy(this.gameObject);
					wasActivated = true;
				}
			}
			break;
		}
	}
	
	private void WriteOutResult(string result, Color resColor)
	{
		DamageNumbers numbers = this.transform.parent.parent.GetComponentInChildren<DamageNumbers>();
		// If it exist
		if(numbers)
		{
			numbers.NewDamageNumber(result, this.transform.localPosition, 1f, resColor);
		}
	}
	
	private int CurrentColorState()
	{
		float progress = myTime / lifeTime;

		// With lifeTime 2, this accepts taps from 1.0 s to 1.3 s.
		if(progress >= 0.5f && progress <= 0.65f)
		{
			//Success
			return 0;
		}

		//Fail
		return 3;
	}
	
	private IEnumerator FadeOut(int zoneID)
	{
		yield return new WaitForSeconds(0.5f - fadeOutTime);
		float t = 0;
		while(t < fadeOutTime)
		{
			Zone.GetComponent<UISprite>().alpha = Mathf.Lerp(1f, 0f, t/fadeOutTime);
			t += Time.deltaTime;
			yield return null;
		}
		Zone.GetComponent<UISprite>().alpha = 0f;
	}
}
