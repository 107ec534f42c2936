/*
 * Each frame copies VisibleAt and Active from the linked Issue's SelectPage and Swiping from the
 * Scroll object, and enables this collider only while Active. A press plays the Issue's click
 * animation and, unless swiping, snaps the comic camera to the VisibleAt page.
 */
using UnityEngine;

public class ClickIssue : MonoBehaviour
{
	public GameObject Issue;
	public GameObject CamCam;
	public GameObject Scroll;
	
	public bool Swiping;
	public bool Active;


	public int VisibleAt;
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
	
	public Trigger trigger = Trigger.OnPress;

	void OnPress()
	{
		if (enabled && trigger == Trigger.OnPress)
		{
			StartCoroutine (Issue.GetComponent<SelectPage>().ClickAnimation());
			// Swiping holds the value copied in the latest Update, so a press during a scroll only
			// animates.
			if (!Swiping) 
			{
				
				NewComicInputHandler.Instance.MoveToPoint(VisibleAt);
				
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
		Scroll = GameObject.FindGameObjectWithTag("Scroll");
		CamCam = GameObject.FindGameObjectWithTag("ComicCam");
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		VisibleAt = Issue.GetComponent<SelectPage>().VisibleAt;

		Swiping = Scroll.GetComponent<ChapterSwipeScript>().Swiping;

		Active= Issue.GetComponent<SelectPage>().Active;

		if (Active)
		{
			gameObject.collider.enabled = true;
		}

		else if (!Active)
		{
			gameObject.collider.enabled = false;
		}
	}
}
