using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the shared form state. Checkboxes and stars write into it, and a click on this object
/// submits the form.
/// </summary>
public class SendEmailScript : MonoBehaviour {
	
	public UILabel Comment; //Links to the UI (InputBox) Object, making it possible to write in and read the text inside. Is shown in the Unity editor hirearki.
	public UILabel TabletModels; //Links to the UI (InputBox) Object, making it possible to write in and read the text inside. Is shown in the Unity editor hirearki.
	public UILabel PhoneModels; //Links to the UI (InputBox) Object, making it possible to write in and read the text inside. Is shown in the Unity editor hirearki.
	public bool ChoseYes; //Checks if a Yes or No has been pressed for Yes/No Checkbox Options. Updates when the CheckBox is being updated in the CheckBoxScript, updated from this script.
	public bool[] Price; //Prices, chosen, or deselected. Updates when the CheckBox is being updated in the CheckBoxScript, updated from this script.
	public string[] SelectedFormats; //All questions, their ID and Answer. Updates as the CheckBoxScript updates, the CheckBoxScript updates this.
	/// <summary>
	/// The value is stored as a float and sent through ToString. A rating of 4 is sent as "4".
	/// </summary>
	public float StarRating; //Updates the StarRating in the StarScript script. The script is just used for Updating the starIMG, this updates based on which star you press.
	public bool Tablets; //Checks if other Tablet Models should be added to the list.
	
	private void OnClick(){
		SendEmail();
	}
	
	
	//After all Questions are added in the CheckBscScript its time to send the email and include everything you entered and chose.
	public void SendEmail () {
		//Formats the feedback and sends it.
		FeedbackHandler.SendFeedback(StarRating.ToString(),
		                             TabletModels.text,
		                             PhoneModels.text,
		                             SelectedFormats[6].ToString() + "," + SelectedFormats[7].ToString(),
		                             SelectedFormats[8].ToString(),
		                             SelectedFormats[10].ToString(),
		                             Comment.text);
		
		
		// Moves the camera to the credits waypoint right after the submit call.
		NewComicInputHandler.Instance.MoveToPoint("Page13_Cred1");

		//Plays the Submit animation.
		animation["Submit"].speed = 1.0f;
		animation.Play("Submit");
	}
	
	//Sets up the StarRating to the Call from the CheckBoxScript
	public IEnumerator SetStarRating(float Rating) {
		StarRating = Rating;
		Debug.Log ("Rating is set to");
		Debug.Log (Rating);
		yield return null;
	}
	
	
	//Sets up the answer for the checkBoxes from the CheckBoxScript, for use with just regular multi choice options.
	public IEnumerator SelectFormats(string format, int nmbr) {
		// nmbr comes from the checkbox's Number field and must be a valid index into
		// SelectedFormats.
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with Yes/No boxes - for Yes -.
	public IEnumerator SelectFormatsYes(string format, int nmbr) {
		// ChoseYes is the single source that all Yes/No boxes read each frame, so it flips every
		// linked pair at once.
		ChoseYes = true;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with Yes/No boxes, - for No -.
	public IEnumerator SelectFormatsNo(string format, int nmbr) {
		ChoseYes = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with different prices from the CheckBoxScript.
	public IEnumerator SelectFormatsPrice0(string format, int nmbr) {
		// Sets exactly one Price flag and clears the other four. This keeps the price answer
		// single choice across the boxes.
		Price[0] = true;
		Price[1] = false;
		Price[2] = false;
		Price[3] = false;
		Price[4] = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with different prices from the CheckBoxScript.
	public IEnumerator SelectFormatsPrice1(string format, int nmbr) {
		Price[1] = true;
		Price[0] = false;
		Price[2] = false;
		Price[3] = false;
		Price[4] = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with different prices from the CheckBoxScript.
	public IEnumerator SelectFormatsPrice2(string format, int nmbr) {
		Price[2] = true;
		Price[0] = false;
		Price[1] = false;
		Price[3] = false;
		Price[4] = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with different prices from the CheckBoxScript.
	public IEnumerator SelectFormatsPrice3(string format, int nmbr) {
		Price[3] = true;
		Price[0] = false;
		Price[1] = false;
		Price[2] = false;
		Price[4] = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	//Assigns the answer for the checkBoxes from the CheckBoxScript, for use with different prices from the CheckBoxScript.
	public IEnumerator SelectFormatsPrice4(string format, int nmbr) {
		Price[4] = true;
		Price[0] = false;
		Price[1] = false;
		Price[2] = false;
		Price[3] = false;
		SelectedFormats[nmbr] = format;
		yield return null;
	}
	
}
