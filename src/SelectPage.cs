/*
 * Drives one page entry in the index. Each frame it copies the IndexButton's Active flag and
 * compares the handler's Page with VisibleAt until Page has reached it once. It then marks the
 * entry reached and starts the scroll wheel's SetLeftPage with Clamp. RemovePage shows the sprite
 * and collider only when Active and reached, turning the scroll wheel's collider on with them and
 * off when Active is false.
 */
using UnityEngine;
using System.Collections;

public class SelectPage : MonoBehaviour 
{
	public bool Pressing = false;
	public bool Active;
	public bool Visible;
	public int VisibleAt;
	public int CurrentPage;
	public bool ActivePages;
	public bool Updated;
	public GameObject ComicInputHandler;
	public GameObject ComicCam;
	public GameObject IndexButton;


	public GameObject ScroolWheel;

	public bool swiping;
	public bool ButtonDown;
	public float Clamp;

	// Use this for initialization
	void Start () {
		ScroolWheel= GameObject.FindGameObjectWithTag("Scroll");
		ComicCam = GameObject.FindGameObjectWithTag("ComicCam");


		this.IndexButton = GameObject.FindGameObjectWithTag("IndexButton");
	}

	public void RemovePage(){

		if(Active)
		{

			if(ActivePages)
			{
				GetComponent<UISprite>().enabled = true;
				gameObject.collider.enabled = true;
				ScroolWheel.collider.enabled = true;
			}

			else if(!ActivePages)
			{
				
				GetComponent<UISprite>().enabled = false;
				gameObject.collider.enabled = false;
				
			}

		}
		else if(!Active)
		{

			GetComponent<UISprite>().enabled = false;
			gameObject.collider.enabled = false;
			ScroolWheel.collider.enabled = false;

		}
	}

	// Update is called once per frame
	private void Update () 
	{
		
		// The lookup runs once in Start, so if it found no such object, Update returns early every
		// frame.
		if (!IndexButton) {
			return;
		}
		if (!IndexButton.GetComponent<IndexButton>()) {
			return;
		}
		Active = IndexButton.GetComponent<IndexButton>().Active;

		// Updated stays false while Page is below VisibleAt, so the check repeats each frame until
		// the reader reaches this entry; ActivePages then stays true.
		if (!Updated)
		{
			CurrentPage = ComicInputHandler.GetComponent<NewComicInputHandler>().Page;
			if (CurrentPage > VisibleAt)
				
			{
				
				ActivePages = true;
				
				Updated = true;

				StartCoroutine(ScroolWheel.GetComponent<ChapterSwipeScript>().SetLeftPage(Clamp));
			}
			
			else if (CurrentPage == VisibleAt)
			{
				
				ActivePages = true;
				
				Updated = true;

				StartCoroutine(ScroolWheel.GetComponent<ChapterSwipeScript>().SetLeftPage(Clamp));
			}
			
		}


		if (Active)
		{
			RemovePage();
		}

		else if (!Active)
		{
			RemovePage();
		}
	}
	
	/// <summary>
	/// Pressing alternates calls: one plays PageClick forward, and the next starts it at its end
	/// with speed -1 so it plays in reverse.
	/// </summary>
	public IEnumerator ClickAnimation()
	{
		if (!Pressing)
		{	
			animation["PageClick"].speed = 1f;
			animation.Play("PageClick");
			
			Pressing = true;
		}
		
		else if (Pressing) 
		{	
			animation["PageClick"].time = animation["PageClick"].length;
			animation["PageClick"].speed = -1f;
			animation.Play("PageClick");
			
			Pressing = false;
		}
		
		
		
		yield return null; 
	}
}
