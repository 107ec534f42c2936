using UnityEngine;

/// <summary>
/// Checkbox drawn as a UILabel whose text is "(X )" when checked and "(-)" when not. Answers are
/// written into the SendEmailScript found on the object named "SubmitButton".
/// </summary>
public class CheckBoxScript : MonoBehaviour {
	
	public bool Checked; //Sets if the CheckBox is checked or unchecked, based on Yes/No and a given response in the SendMail script
	public string Format; //Sets a string which sets the Form Response in the SendMail script. Accepts String.
	public string None; //Sets a string which sets the Form Response to Null. Accepts String.
	public int Number; //Accepts and Integer value which link with a specific question ID in the SendMail script. It's used to enter the answers comming from the checkboxes on a list.
	private bool Updated; //Used to make sure something runs just once during the updates of the script.
	private GameObject EmailSender; //Links to the Submit Button object, which has the SendEmail script attached.
	
	public bool YesNo; //Sets if the checkbox is a Yes/No option. Works independant from Multi/Single Choice settings.
	public bool OnlyOne; //Sets if the checkbox is a Multi or Single Choice option.
	public bool Yes; //Sets the checkbox to be Yes. Only used for Yes/No options.
	public bool No; //Sets the checkbox to be No. Only used for Yes/No options.
	public bool ChoseYes; //Is used to make sure the other checkboxes get fixed properly. It follow the Yes/No in the SendEmail script.
	public bool priceObject; //This is specifically made for the Price Response, it makes it possible to be a "Single Choice, but no Yes/No." option.
	public bool[] Price; //Which price response it is.
	public bool[] PriceChosen; //The currently chosen price response in the SendEmail script.
	
	// Update is called once per frame
	public void Update () {
		//This runs just the first update of this script. It is used to find the link to the Submit button gameObject outside the scene, as I didn't find any better way of doing it.
		if (!Updated){
			// GameObject.Find runs once, on the first Update, so the button must exist and be
			// active by then. Otherwise EmailSender stays null and every later frame throws.
			EmailSender = GameObject.Find("SubmitButton");
			Updated = true;
		}
		
		//Updates if the ChoseYes is equal to Yes or No in the Yes/No options.
		ChoseYes = EmailSender.GetComponent<SendEmailScript>().ChoseYes;
		
		//Checks if it's a Singe Choice.
		if (OnlyOne){
			//if it's a Single Choice it updates the associated price response.
			if (Price[0]){
				// Only the first true entry of Price is mirrored. The checkbox Inspector setup
				// decides which one is used, and Price and PriceChosen must each hold at least
				// five entries.
				PriceChosen[0] = EmailSender.GetComponent<SendEmailScript>().Price[0];
			}
			else if (Price[1]){
				PriceChosen[1] = EmailSender.GetComponent<SendEmailScript>().Price[1];
			}
			else if (Price[2]){
				PriceChosen[2] = EmailSender.GetComponent<SendEmailScript>().Price[2];
			}
			else if (Price[3]){
				PriceChosen[3] = EmailSender.GetComponent<SendEmailScript>().Price[3];
			}
			else if (Price[4]){
				PriceChosen[4] = EmailSender.GetComponent<SendEmailScript>().Price[4];
			}
			
			//Checks if it's a Yes/No Single Choice
			if (YesNo){
				//Checks if it's one with Yes as the reply.
				if (Yes){
					//Checks if Yes is the current answer selected.
					if (!ChoseYes){
						//If no is selected it doesn't update the CheckBox or set Checked to True. Checkbox will be empty.
						UILabel label = gameObject.GetComponent<UILabel>();
						// Every Single Choice Yes/No box redraws itself each frame from the shared
						// ChoseYes flag. Clicking one answer therefore clears its partner on the
						// next frame, with no direct link between them.
						label.text = "(-)";
						Checked = false;
					}
					else {
						//If Yes is selected it updates the CheckBox and sets it as Checked.
						UILabel label = gameObject.GetComponent<UILabel>();
						label.text = "(X )";
						Checked = true;
					}
				}
				//Checks if it's one with No as the reply.
				else if (No){
					//Checks if Yes has been set as the current answer.
					if (ChoseYes){
						//If yes is selected it doesn't update the CheckBox or set Checked to True. Checkbox will be empty.
						UILabel label = gameObject.GetComponent<UILabel>();
						label.text = "(-)";
						Checked = false;
					}
					else {
						//If No is selected it updates the CheckBox and sets it as Checked.
						UILabel label = gameObject.GetComponent<UILabel>();
						label.text = "(X )";
						Checked = true;
					}
				}
			}
			
			//Sets the checkboxes if it's a price response, with no Yes/No.
			else if (Price[0]){
				// Price boxes without Yes/No follow the same pattern. The shared Price array in
				// SendEmailScript decides which single box shows as checked.
				if (!PriceChosen[0]){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(-)";
					Checked = false;
				}
				else {
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
				}
			}
			else if (Price[1]){
				if (!PriceChosen[1]){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(-)";
					Checked = false;
				}
				else {
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
				}
			}
			else if (Price[2]){
				if (!PriceChosen[2]){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(-)";
					Checked = false;
				}
				else {
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
				}
			}
			else if (Price[3]){
				if (!PriceChosen[3]){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(-)";
					Checked = false;
				}
				else {
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
				}
			}
			else if (Price[4]){
				if (!PriceChosen[4]){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(-)";
					Checked = false;
				}
				else {
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
				}
			}
		}
	}
	
	//Is triggered when the CheckBoxes are clicked.
	public void OnClick () {
		//Checks if it's a Single Choice.
		if (OnlyOne){
			
			//Checks if it's a Yes/No Single Choice
			if (YesNo){
				
				//Checks if it's one with Yes as the reply.
				if (Yes){
					//Updates the CheckBox and Checked if the Yes Checkbox isn't Checked.
					if (!Checked){
						// Single Choice boxes never uncheck themselves on click. They are cleared
						// only by Update, when another option takes over the shared state.
						UILabel label = gameObject.GetComponent<UILabel>();
						label.text = "(X )";
						Checked = true;
						StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsYes(Format, Number));
					}
				}
				//Checks if it's one with No as the reply.
				else{
					//Updates the CheckBo and Checked if the No Checkbox isn't Checked.
					if (!Checked){
						UILabel label = gameObject.GetComponent<UILabel>();
						label.text = "(X )";
						Checked = true;
						StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsNo(Format, Number));
					}
				}
			}
			
			//Marks the Price Response CheckBox as Checked if it isn't already, and updates the PriceResponse in the sendEmail script.
			else if (Price[0]){
				if (!Checked){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
					StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsPrice0(Format, Number));
				}
			}
			else if (Price[1]){
				if (!Checked){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
					StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsPrice1(Format, Number));
				}
			}
			else if (Price[2]){
				if (!Checked){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
					StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsPrice2(Format, Number));
				}
			}
			else if (Price[3]){
				if (!Checked){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
					StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsPrice3(Format, Number));
				}
			}
			else if (Price[4]){
				if (!Checked){
					UILabel label = gameObject.GetComponent<UILabel>();
					label.text = "(X )";
					Checked = true;
					StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormatsPrice4(Format, Number));
				}
			}
		}
		
		else {
		//If it's not marked as Checked it marks it as Checked, updates the CheckBox and updates the associated question's answer in the SendEmail script.
		if (!Checked){
			// Multi Choice boxes toggle. A second click writes None into the same answer slot, so
			// the slot always holds the last state of this box.
			UILabel label = gameObject.GetComponent<UILabel>();
			label.text = "(X )";
			Checked = true;
			StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormats(Format, Number));
		}
		//If the CheckBox is Checked it's set as not checked, Checked updated and the assocoated question's answer in the SendEmail script is updated to be Null.
		else {
			// The coroutine is started on this object, not on the sender. It ends or stops along
			// with this checkbox's lifetime.
			StartCoroutine(EmailSender.GetComponent<SendEmailScript>().SelectFormats(None, Number));
			UILabel label = gameObject.GetComponent<UILabel>();
			label.text = "(-)";
			Checked = false;
		}
		}
	}
}
