/*
 * Scripts the tutorial comic through EventMessageSystem handlers that Awake registers and
 * OnDestroy removes: waypoint departures and arrivals, and trigger clicks. Waypoint names choose
 * music, movement locks, dialogs and challenges. Trigger names choose chest openings, moves
 * between points, keypad doors and adventure-to-challenge fights. InputEnabled gates every trigger
 * click; it is cleared while some dialogs run and set again by their end callbacks. Static flags
 * such as HasKilledAdventure01Lizard are not tied to an instance and link later triggers to
 * earlier outcomes, while coroutines delay item grants and fades.
 */
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
	/// <summary>
	/// Set only by the lizard fight's win callback and read by Key01Chest; being static, it keeps
	/// its value after this object is destroyed.
	/// </summary>
	static public bool HasKilledAdventure01Lizard = false;
	static public bool HasKilledSlime01 = false;
	static public bool UseTutorialAttack = true;
	/// <summary>
	/// Set once Door01 or Door01_Keypad opens the three doorways; after that Door01 moves the
	/// reader to the first computer page instead.
	/// </summary>
	public bool KeypadUsed = false;
	/// <summary>
	/// Records the Page 8 choice: Page8_Fight sets it true and Page8_Avoid sets it false.
	/// </summary>
	public static bool PickedFight = false;

	// comic
	public GameObject AvoidBubble;
	public GameObject FightBubble;

	//Title Artwork
	public GameObject FinPanel;
	public UILabel FinText;

	//stat stars
	public UIStarLabel ComicStarsStrength;
	public UIStarLabel ComicStarsSpeed;
	public UIStarLabel ComicStarsIntelligence;
	public UILabel HitpointsLabel;

	//stat stars
	public UIStarLabel ComicStarsStrengthTlob;
	public UIStarLabel ComicStarsSpeedTlob;
	public UIStarLabel ComicStarsIntelligenceTlob;
	public UILabel HitpointsLabelTlob;

	/// <summary>
	/// Set by the Ext_Boss_Slimes win callback; Ext_Boss_Door moves on only when it is true.
	/// </summary>
	public bool HasKilledBoss = false;

	/// <summary>
	/// True only in the editor while Right Shift is held, and lets ladders, chests and doors skip
	/// their slime, boss or key checks.
	/// </summary>
	protected bool TriggerCheating {
		get { return Application.isEditor && Input.GetKey(KeyCode.RightShift); }
	}

	/// <summary>
	/// While false, HandleEventClick ignores every trigger; the dialog end callbacks set it back to
	/// true.
	/// </summary>
	bool InputEnabled = true;

	/// <summary>
	/// Removes the same three handlers Awake added, so the event system keeps no handler of a
	/// destroyed instance.
	/// </summary>
	void OnDestroy() {
		EventMessageSystem.MessageEventEventTriggerClicked.UnregisterHandler(HandleEventClick);
		EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler("Comic:MovingFromWaypoint", MovingFromWaypoint);
		EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler("Comic:ArrivedAtWaypoint", ArrivedAtWaypoint);
	}

	/// <summary>
	/// Registers the handlers before any waypoint event can arrive, fills the stat labels, and adds
	/// four healing potions to the inventory each time this script wakes.
	/// </summary>
	void Awake() {
		EventMessageSystem.MessageEventEventTriggerClicked.RegisterHandler(HandleEventClick);
		EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler("Comic:MovingFromWaypoint", MovingFromWaypoint);
		EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler("Comic:ArrivedAtWaypoint", ArrivedAtWaypoint);

		UpdateComicNateStats();

		// Runs half a second late, presumably after ComicControlButton.btns is filled; the
		// backwards button must exist by then.
		this.ExecuteIn(0.5F, () => {
			// Eee, hacky, this will hide the move back button.
			ComicControlButton.btns[(int)ComicControlButton.ControlType.BACKWARDS].EnableDisable(false);
		});
		
		// Nate inventory
		PlayerInventory.Instance.AddItem(new HealingPotion());
		PlayerInventory.Instance.AddItem(new HealingPotion());
		PlayerInventory.Instance.AddItem(new HealingPotion());
		PlayerInventory.Instance.AddItem(new HealingPotion());
	}

	/// <summary>
	/// data[0] must be the ComicWaypoint; the cast throws for anything else.
	/// </summary>
	void ArrivedAtWaypoint(object[] data)
	{
		ComicWaypoint wp = (ComicWaypoint) data[0];

		switch (wp.name)
		{
			case "Cover1_1":
				// Only Cover1_1 disables the backwards button; every waypoint without its own case
				// enables it again, so those listed leave it as it was.
				ComicControlButton.btns[(int)ComicControlButton.ControlType.BACKWARDS].Disabled = true;
				break;
			case "Page11_3":
				// The skill popup appears two seconds after arrival and stays for two seconds.
				this.ExecuteIn(2F, () => {
					ItemPopupHandler.Instance.PureDisplay("Nate got the [F0BE1A]Cheer[FFFFFF] skill!", 2F);
				});
				break;
			case "Page12_Adventure_Computer_Boss":
				// Input comes back when the dialog ends; a dialog already seen is not shown, so
				// input stays on.
				InputEnabled = false;
				DialogSystem.Instance.StartDialogTree(Dialogs.BossDialog, () => { InputEnabled = true; });
				InputEnabled = !DialogSystem.Instance.IsShown;
				break;
			// Page13_End frees movement again, while Page13_Form2 locks it.
			case "Page13_End":
				NewComicInputHandler.Instance.UnlockMovement();
				break;
			case "Page13_Form2":
				NewComicInputHandler.Instance.LockMovement();
				break;
			default:
				ComicControlButton.btns[(int)ComicControlButton.ControlType.BACKWARDS].Disabled = false;
				break;
		}
	}

	/// <summary>
	/// Fires on leaving a waypoint, so music and fights start as the reader leaves the named page.
	/// One name can match both the switch and the later ifs: Page11_3 also locks movement, and
	/// Page8_2 also starts a challenge.
	/// </summary>
	void MovingFromWaypoint(object[] data)
	{
		ComicWaypoint wp = (ComicWaypoint) data[0];

		switch (wp.name)
		{
			case "Page1_1":
				SoundManager.Instance.GetManager("MUSIC").FadeToClip("7. What's in here", SoundManager.MUSIC_VOLUME);
				break;
			case "Page8_2":
				SoundManager.Instance.GetManager("MUSIC").FadeToClip("4. Stuff gets serious (battle theme 2)", SoundManager.MUSIC_VOLUME);
				break;
			case "Page11_3":
				// Input stays off for the two-second wait and for the whole intro dialog, until
				// its end callback runs.
				InputEnabled = false;
				this.ExecuteIn(2F, () => {
					DialogSystem.Instance.StartDialogTree(Dialogs.Igor_AdventureIntro, () => { InputEnabled = true; });
				});
				break;
		}
		
		if (wp.name == "Page11_3") {
			NewComicInputHandler.Instance.LockMovement();
		}
		
		if (wp.name == "Page8_1") {
			NewComicInputHandler.Instance.LockMovement();
		}

		if (wp.name == "Page8_2")
		{
			// The challenge object must exist in the scene, because the result of Find is used
			// without a check.
			Challenge initial_slime = GameObject.Find("Challenge00_Initial Slime").GetComponent<Challenge>();
			// A completed challenge is not restarted when the reader passes this waypoint again,
			// and the music callback is attached only when the challenge does start.
			if (!initial_slime.HasBeenCompleted){
				initial_slime.OnFinished += InitialSlimeFinished;
				initial_slime.StartChallenge(true, null, false);
			}
		}

		if (wp.name == "Page8_4")
		{
			Challenge run_and_slime = GameObject.Find("Challenge01_Run And Slime Battle").GetComponent<Challenge>();
			if (!run_and_slime.HasBeenCompleted){
				run_and_slime.OnFinished += DualSlimeFinished;
				run_and_slime.StartChallenge(true, null, false);
			}
		}

		if (wp.name == "Page10_3")
		{
			// The lizard challenge gets no finish handler, so the music is not changed after it.
			Challenge lizard = GameObject.Find("Challenge01.5_Lizard").GetComponent<Challenge>();
			if (!lizard.HasBeenCompleted){
				lizard.StartChallenge(true, null, false);
			}
		}
	}

	/// <summary>
	/// Detaches itself first, so it runs once per start, then fades back to the track that Page1_1
	/// plays.
	/// </summary>
	void InitialSlimeFinished(Challenge challenge, ChallengeOutcome outcome)
	{
    	challenge.OnFinished -= InitialSlimeFinished;
        SoundManager.Instance.GetManager("MUSIC").FadeToClip("7. What's in here", SoundManager.MUSIC_VOLUME);
	}

	void DualSlimeFinished(Challenge challenge, ChallengeOutcome outcome)
	{
	    challenge.OnFinished -= DualSlimeFinished;
        SoundManager.Instance.GetManager("MUSIC").FadeToClip("7. What's in here", SoundManager.MUSIC_VOLUME);
	}

	/// <summary>
	/// Dispatches on TriggerName, and unknown names do nothing. A trigger that calls tb.Use is
	/// disabled afterwards only if it is marked OneTimeUse.
	/// </summary>
	void HandleEventClick(TriggerBase tb)
	{
		if (!InputEnabled) {
			return;
		}

		switch (tb.TriggerName)
		{
			case "Challenge01_Top_Chest":
			case "Potion01Chest":
				// DontRequireReceiver avoids an error when the chest has no Open method; GiveItem
				// adds the potion one second later.
				tb.gameObject.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(GiveItem(1F, new HealingPotion()));
				tb.Use();
				break;

			case "Key01Chest":
				// Until the lizard win sets the flag, the chest shows the blocking dialog and
				// stays usable.
				if (HasKilledAdventure01Lizard) {
					tb.gameObject.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
					StartCoroutine(GiveItem(1F, new NamedQuestItem("Key")));
					tb.Use();
				} else {
					DialogSystem.Instance.StartDialogTree("Adv1_Lizard_Block");
				}
				break;

			case "Adventure01_MidToTopDoor":
				NewComicInputHandler.Instance.MoveToPoint("Page12_AdventureTop");
				break;
			case "Adventure01_BotToMidDoor":
			case "Adventure01_TopToMidDoor":
				NewComicInputHandler.Instance.MoveToPoint("Page12_AdventureMid");
				break;
			case "Adventure01_MidToBotDoor":
				NewComicInputHandler.Instance.MoveToPoint("Page12_AdventureBot");
				break;
			
			case "Adventure01_Bot_Lizard":
				Challenge lizardChallenge = Challenge.GetChallengeByName("Challenge02_Adventure01_Lizard");
				Adventure lizardAdventure = Adventure.GetAdventureByName("Adventure01_Cave_Below");
				
				// On a win the lizard trigger object is deactivated and the flag opens Key01Chest.
				StartAdventureToChallenge(lizardAdventure, lizardChallenge, delegate {
					HasKilledAdventure01Lizard = true;
				}, "Adventure01_Cave_Below/Lizard");
				tb.Use();
				break;
			case "Adventure01_Top_Blimes":
				// The objects named last are deactivated only on a player win.
				StartAdventureToChallenge("Adventure01_Cave_Top", "Challenge03_Adventure01_2Slimes", null, "Adventure01_Cave_Top/Slime Trigger");
				tb.Use();
				break;
			
			case "Ext_First_Door":
				NewComicInputHandler.Instance.MoveToPoint("Page12_AdventureMid");
				break;

			case "Ext_First_Slimes":
				StartAdventureToChallenge("Adventure01_Ext_First", "Adventure01_Ext_First_Challenge", null, "Adventure01_Ext_First/Slime Trigger");
				break;
			case "Ext_First_Ladder":
				// GameObject.Find does not return inactive objects, so null here means the slime
				// fight was won and its trigger deactivated.
				if (GameObject.Find("Adventure01_Ext_First/Slime Trigger") == null || TriggerCheating) {
					NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_Second");
				} else {
					ItemPopupHandler.Instance.PureDisplay("The ladder is blocked by the slimes!", 2F);
				}
				break;
			case "Ext_Second_Chest":
				// Uses the same win test as the ladder, and on success opens both this chest and
				// the TechChest inside the challenge scene.
				if (GameObject.Find("Adventure01_Ext_Second/Slime Trigger") == null || TriggerCheating) {
					tb.gameObject.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
					GameObject.Find("/Adventure01_Ext_Second_Challenge/TechChest").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
					StartCoroutine(GiveItem(1F, new HealingPotion()));
					tb.Use();
				} else {
					ItemPopupHandler.Instance.PureDisplay("The chest is blocked by the slimes!", 2F);
				}
				break;
			case "Ext_Computer":
				DialogSystem.Instance.StartDialogTree(Dialogs.ComputerDialog);
				break;

			case "Ext_Second_LadderDown":
				NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_First");
				break;
			case "Ext_Second_LadderUp":
				NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_Third");
				break;
			case "Ext_Second_Slimes":
				StartAdventureToChallenge("Adventure01_Ext_Second", "Adventure01_Ext_Second_Challenge", null, "Adventure01_Ext_Second/Slime Trigger");
				break;

			case "Ext_Third_LadderDown":
				NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_Second");
				break;
			case "Ext_Third_LadderUp":
				NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_Boss");
				break;
			case "Ext_Third_Lizards":
				StartAdventureToChallenge("Adventure01_Ext_Third", "Adventure01_Ext_Third_Challenge", null, "Adventure01_Ext_Third/Lizard Trigger");
				break;

			case "Ext_Boss_Ladder":
				NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_Third");
				break;
			case "Ext_Boss_Slimes":
				// On a win the boss doorway opens and HasKilledBoss lets Ext_Boss_Door move to the
				// end page.
				StartAdventureToChallenge("Adventure01_Ext_Boss", "Adventure01_Ext_Boss_Challenge", (challenge) => { 
					GameObject.Find("/Adventure01_Ext_Boss/Doorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
					HasKilledBoss = true;
				}, "Adventure01_Ext_Boss/Slime Trigger");
				break;
			case "Ext_Boss_Door":
				// Without the flag or the cheat key, a click on the door does nothing.
				if (HasKilledBoss || TriggerCheating) {
					NewComicInputHandler.Instance.MoveToPoint("Page13_End");
				}
				break;

			// With the key or cheat, the first click opens the three doorways and stops. Once
			// KeypadUsed is set, a click moves the reader to the first computer page. Without the
			// key, Door01LockedAgain is shown if IsDialogLocked reports Door01Locked, and
			// Door01Locked otherwise.
			case "Door01":
				if (PlayerInventory.Instance.GetItemFromName("Key") != null || TriggerCheating) {
					if (!KeypadUsed) {
						GameObject.Find("/Adventure01_Cave_Mid/TechDoorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						GameObject.Find("/Adventure01_Ext_First/Doorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						GameObject.Find("/Adventure01_Ext_First_Challenge/Doorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						KeypadUsed = true;
						break;
					}
				}

				if (KeypadUsed) {
					NewComicInputHandler.Instance.MoveToPoint("Page12_Adventure_Computer_First");
				} else if (PlayerInventory.Instance.GetItemFromName("Key") != null) {
					DialogSystem.Instance.StartDialogTree(Dialogs.Door01WithKey);
				} else {
					if (DialogSystem.Instance.IsDialogLocked("Door01Locked")) {
						DialogSystem.Instance.StartDialogTree("Door01LockedAgain");
					} else {
						DialogSystem.Instance.StartDialogTree("Door01Locked");
					}
				}
				break;
			// Opens the same three doorways as Door01 but never moves the reader; without the key
			// it shows KeypadLockedNoKey.
			case "Door01_Keypad":
				if (PlayerInventory.Instance.GetItemFromName("Key") != null || TriggerCheating) {
					if (!KeypadUsed) {
						GameObject.Find("/Adventure01_Cave_Mid/TechDoorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						GameObject.Find("/Adventure01_Ext_First/Doorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						GameObject.Find("/Adventure01_Ext_First_Challenge/Doorway").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
						KeypadUsed = true;
					}
				} else {
					DialogSystem.Instance.StartDialogTree("KeypadLockedNoKey");
				}
				break;

			case "Adventure01_Crystals":
				DialogSystem.Instance.StartDialogTree("Debug");
				tb.Use();
				break;
		}
	}
	
	/// <summary>
	/// After nine seconds FinPanel fades in, and 0.75 seconds later the FinText label fades in as
	/// well.
	/// </summary>
	IEnumerator StartFadeout() {
		yield return new WaitForSeconds(9F);
		
		FinPanel.FadeIn();
		yield return new WaitForSeconds(0.75F);
		
		StartCoroutine(FadeInLabel(FinText));
	}
	
	/// <summary>
	/// Alpha grows by the frame time, so from zero it reaches one after about one second of frames;
	/// at 60 fps each frame adds about 0.0167. It is clamped to exactly 1 before the loop ends.
	/// </summary>
	IEnumerator FadeInLabel (UILabel label) {
		while (true) {
			label.alpha += Time.deltaTime;
			if (label.alpha >= 1) {
				label.alpha = 1;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	// * Adventure -> Challenge
	void StartAdventureToChallenge(Adventure from, Challenge to, ChallengeDelegate onFinished = null, params string[] objectsToDisableOnFinished) {
		// Returns at once while the challenge is running, so repeated clicks attach no second
		// finish handler.
		Debug.Log ("Starting  " + to + " " + to.IsStarted);
		if (to.IsStarted) { return; }
		
		// The delegate is declared as null first so the lambda can refer to itself and
		// unsubscribe. Any outcome detaches it, but objects are deactivated and onFinished is
		// called only on PLAYER_WIN.
		ChallengeFinishedDelegate wrapper = null;
		wrapper = delegate(Challenge challenge, ChallengeOutcome outcome) {
			Debug.Log ("Finished " + to);
			challenge.OnFinished -= wrapper;
			
			if (outcome == ChallengeOutcome.PLAYER_WIN) {
				foreach (string obj in objectsToDisableOnFinished) {
					GameObject go = GameObject.Find(obj);
					if (go) { go.SetActive(false); }
				}

				if (onFinished != null) { onFinished(challenge); }
			}
		};
		
		to.OnFinished += wrapper;
		to.StartedFromAdventure = from;
		// The handler and StartedFromAdventure are set before StartChallenge is called.
		to.StartChallenge(false, null, false);
	}
	
	
	/// <summary>
	/// Looks up both objects by name; if either is missing it logs the pair and starts nothing.
	/// </summary>
	void StartAdventureToChallenge(string adventureName, string challengeName, ChallengeDelegate onFinished = null, params string[] objectsToDisableOnFinished) {
		Adventure from = Adventure.GetAdventureByName(adventureName);
		Challenge to = Challenge.GetChallengeByName(challengeName);
		if (from == null || to == null) { Debug.Log(""+from+" "+to); return; }
		if (to.IsStarted) { return; }
		
		StartAdventureToChallenge(from, to, onFinished, objectsToDisableOnFinished);
	}
	
	/// <summary>
	/// After the delay, shows the item name in a popup and then adds the item to the inventory.
	/// </summary>
	IEnumerator GiveItem(float delay, Item item) {
		yield return new WaitForSeconds(delay);
		
		ItemPopupHandler.Instance.Display(item.Name);
    	PlayerInventory.Instance.AddItem(item);
	}

	#region comic stuff
	/// <summary>
	/// Hides both question buttons and fades in the fight panel, unlocking movement only when that
	/// fade finishes, and starts the fight bubble's coroutine. Page8_Avoid does the same with the
	/// avoid panel and bubble.
	/// </summary>
	void Page8_Fight(){
		PickedFight = true;

		GameObject button_box = GameObject.Find("Page_08/Question/Question Panel/FightButton");
    	button_box.SetActive(false);

		GameObject button_boxA = GameObject.Find("Page_08/Question/Question Panel/AvoidButton");
        button_boxA.SetActive(false);

		GameObject result_box = GameObject.Find("Page_08/Question/Fight Panel");
		result_box.FadeIn(() => {
			NewComicInputHandler.Instance.UnlockMovement();
		});
        StartCoroutine(FightBubble.GetComponent<SpeechBubbleScript>().FightPanel());
    }

    void Page8_Avoid(){
		PickedFight = false;

        GameObject button_box = GameObject.Find("Page_08/Question/Question Panel/FightButton");
    	button_box.SetActive(false);

        GameObject button_boxA = GameObject.Find("Page_08/Question/Question Panel/AvoidButton");
        button_boxA.SetActive(false);

        GameObject result_box = GameObject.Find("Page_08/Question/Avoid Panel");
		result_box.FadeIn(() => {
			NewComicInputHandler.Instance.UnlockMovement();
		});
        StartCoroutine(AvoidBubble.GetComponent<SpeechBubbleScript>().AvoidPanel());
    }

    /// <summary>
    /// For each group only the strength field is checked for null, and then all four are written,
    /// so a group must be assigned completely or not at all. Stars show Strength, Agility and
    /// Intellect, and the label shows MaxHitpoints.
    /// </summary>
    void UpdateComicNateStats(){
		if (ComicStarsStrength != null){
			PlayerCharacter nate = PlayerTeam.Instance.GetCharacter("Nate");
			ComicStarsStrength.SetValue( nate.CombatChallengeData.Strength );
			ComicStarsSpeed.SetValue( nate.CombatChallengeData.Agility );
			ComicStarsIntelligence.SetValue( nate.CombatChallengeData.Intellect );
			HitpointsLabel.text = nate.MaxHitpoints.ToString();
		}

		if (ComicStarsStrengthTlob != null){
			PlayerCharacter tlob = PlayerTeam.Instance.GetCharacter("Tlob");
			ComicStarsStrengthTlob.SetValue( tlob.CombatChallengeData.Strength );
			ComicStarsSpeedTlob.SetValue( tlob.CombatChallengeData.Agility );
			ComicStarsIntelligenceTlob.SetValue( tlob.CombatChallengeData.Intellect );
			HitpointsLabelTlob.text = tlob.MaxHitpoints.ToString();
		}
	}
	#endregion
}
