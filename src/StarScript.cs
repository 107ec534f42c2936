using UnityEngine;

public class StarScript : MonoBehaviour {
	
	/// <summary>
	/// A star shows as full when the chosen rating is at least this value. With a rating of 3, the
	/// stars rated 1, 2 and 3 are full.
	/// </summary>
	public float Rating; //Sets the Rating value of a star, from 1-5 and Accepts Float.
	public float OverallRating; //Updated in the SendEmail script, through the Update, based on what rating they currently selected through each coresponding CheckBoxScript script.
	private bool Updated; //Used to make sure something runs just once during the updates of the script.
	private GameObject EmailSender; //Links to the Submit Button object, which has the SendEmail script attached.
	
	
	// Update is called once per frame
	public void Update () {
		//This runs just the first update of this script. It is used to find the link to the Submit button gameObject outside the scene, as I didn't find any better way of doing it.	
		if (!Updated){
			// Looked up on the first Update. A click that comes before any Update would find
			// EmailSender still null.
			EmailSender = GameObject.Find("SubmitButton");
			Updated = true;
		}
		
		//Updates OverallRating from the SendEmail script.
		OverallRating = EmailSender.GetComponent<SendEmailScript>().StarRating;
		
		//Checks if the star's Rating is lower than the Overall rating, to see if it should be "full" or not.	
		if (OverallRating >= Rating){
			gameObject.GetComponent<UISprite>().spriteName = "star_full";
		}
		//If it should be an "empty" star it changes it to the empty star, using it's UISprite. The UISprite is changed as the Overall rating updates.
		else {
			gameObject.GetComponent<UISprite>().spriteName = "star_empty";
		}
	}
	
	//Is triggered when the stars are clicked.
	public void OnClick () {
		//Sends the star's rating to the SendEmail script, so the email can be sent with the right rating for the overall score on the survey.
		StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SetStarRating(Rating));
	}
}
