/*
 * Runs a single timed tap prompt with three coloured zones: a white ring shrinks from full size to
 * nothing over lifeTime, and a click or Space press is scored by comparing the ring's current size
 * with the zone sizes. The zones fade in from transparent to their authored alphas. A hit on a
 * zone keeps only that zone, plays a combo sound, shows a rating through the DamageNumbers found
 * under the grandparent and fades out over the half second before destruction. A miss, an early
 * tap or letting the ring run out reports FAILED, shows "Bad" and destroys the circle at once.
 */
using UnityEngine;
using System.Collections;

public class TapCircle : MonoBehaviour 
{
	public GameObject whiteRing;
	public GameObject[] colorZones;
	private bool wasActivated = false;
	[System.NonSerialized]
	public float lifeTime = 2f;


	/// <summary>
	/// Authored alpha of each zone, captured in SetupCircle and used as both the fade-in target and
	/// the fade-out start.
	/// </summary>
	private float[] targetAlpha = new float[3];

	private float myTime = 0f;
	
	public string CircleId;
	public TapCircleTapped OnTap;
	
	public float fadeInTime = 0.1f;
	public float fadeOutTime = 0.2f;

	public int soundNum = 1;

	public void SetupCircle (Vector3 viewportPos)
	{
		this.transform.localRotation = Quaternion.identity;
		this.transform.localScale = new Vector3(0.75f,1.0f,1.0f);
		this.transform.localPosition = viewportPos;
		
		fadeInTime = lifeTime * 0.1f;
		
		targetAlpha[0] = colorZones[0].GetComponent<UISprite>().alpha;
		targetAlpha[1] = colorZones[1].GetComponent<UISprite>().alpha;
		targetAlpha[2] = colorZones[2].GetComponent<UISprite>().alpha;
		
		colorZones[0].GetComponent<UISprite>().alpha = 0f;
		colorZones[1].GetComponent<UISprite>().alpha = 0f;
		colorZones[2].GetComponent<UISprite>().alpha = 0f;
		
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
		if(myTime >= lifeTime)
		{
			if(OnTap != null)
			{
				OnTap(this.CircleId, TapCircleResult.FAILED);
			}
			WriteOutResult("Bad", Color.red);

			Destroy(this.gameObject);

			return;
		}
		whiteRing.transform.localScale = new Vector3((1f - myTime / lifeTime), (1f - myTime / lifeTime),1f);
		
		// Each zone ramps up over the first fadeInTime seconds and is then held at its stored
		// alpha.
		if(myTime <= fadeInTime)
		{
			colorZones[0].GetComponent<UISprite>().alpha = Mathf.Lerp(0f, targetAlpha[0], myTime/fadeInTime);
			colorZones[1].GetComponent<UISprite>().alpha = Mathf.Lerp(0f, targetAlpha[1], myTime/fadeInTime);
			colorZones[2].GetComponent<UISprite>().alpha = Mathf.Lerp(0f, targetAlpha[2], myTime/fadeInTime);
		}
		else
		{
			colorZones[0].GetComponent<UISprite>().alpha = targetAlpha[0];
			colorZones[1].GetComponent<UISprite>().alpha = targetAlpha[1];
			colorZones[2].GetComponent<UISprite>().alpha = targetAlpha[2];
		}
		
		
		
		myTime += Time.deltaTime;
		
	}
	
	void ActivateMe()
	{
		// Set before scoring so that any result, including a miss, stops Update from taking
		// further input or timing out.
		wasActivated = true;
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
				colorZones[1].SetActive(false);
				colorZones[2].SetActive(false);
				StartCoroutine(FadeOut(0));
				WriteOutResult("Great", Color.green);
				Destroy(this.gameObject, 0.5f);
			}
			break;
			case 1:
			{
				SoundManager.Instance.GetManager("UI").PlayClip("combo_"+soundNum, 0.5f);
				Debug.Log("Tapped Middle id:"+CircleId);
				if(OnTap != null)
				{
					OnTap(this.CircleId, TapCircleResult.MIDDLE);
				}
				colorZones[0].SetActive(false);
				colorZones[2].SetActive(false);
				WriteOutResult("Excellent", Color.blue);
				StartCoroutine(FadeOut(1));
				Destroy(this.gameObject, 0.5f);
			}
			break;
			case 2:
			{
				SoundManager.Instance.GetManager("UI").PlayClip("combo_"+soundNum, 0.5f);
				Debug.Log("Tapped Outer id:"+CircleId);
				if(OnTap != null)
				{
					OnTap(this.CircleId, TapCircleResult.OUTER);
				}
				colorZones[0].SetActive(false);
				colorZones[1].SetActive(false);
				WriteOutResult("Good", Color.yellow);
				StartCoroutine(FadeOut(2));
				Destroy(this.gameObject, 0.5f);
			}
			break;
			case 3:
			{
				Debug.Log("Failed Tap id:"+CircleId);
				if(OnTap != null)
				{
					OnTap(this.CircleId, TapCircleResult.FAILED);
				}
				WriteOutResult("Bad", Color.red);
				Destroy(this.gameObject);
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
		float scale = whiteRing.transform.localScale.x;
		// Checks run in zone order 0, 1, 2 and the first match wins: with zone scales of 0.4, 0.6
		// and 0.8, a ring at 0.3 is inner, at 0.5 middle, at 0.7 outer, below 0.275 too late, and
		// at 0.8 or above too early.
		if(scale < 0.6875f * colorZones[0].transform.localScale.x)
		{
			//Miss
			return 3;
		}
		if(scale < colorZones[0].transform.localScale.x)
		{
			//inner
			return 0;
		}
		if(scale < colorZones[1].transform.localScale.x)
		{
			//middle
			return 1;
		}
		if(scale < colorZones[2].transform.localScale.x)
		{
			//outer
			return 2;
		}
		//Tapped too early
		return 3;
	}
	
	private IEnumerator FadeOut(int zoneID)
	{
		// Waiting 0.5 - fadeOutTime and then fading over fadeOutTime ends at 0.5 s, when the
		// delayed Destroy in ActivateMe removes the object.
		yield return new WaitForSeconds(0.5f - fadeOutTime);
		float t = 0;
		while(t < fadeOutTime)
		{
			colorZones[zoneID].GetComponent<UISprite>().alpha = Mathf.Lerp(targetAlpha[zoneID], 0f, t/fadeOutTime);
			t += Time.deltaTime;
			yield return null;
		}
		colorZones[zoneID].GetComponent<UISprite>().alpha = 0f;
	}
}
