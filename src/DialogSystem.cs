/*
 * Runs scripted conversations. A tree of actions, looked up by name or passed in, shows the panel,
 * and its actions run in order through DoNextAction until the list ends; then the panel hides and
 * an optional callback runs. displayText types text over time and then sets WaitingForInput, while
 * Update turns Space or a left click into GoNext. A tree with a non-empty KeyLock runs only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DialogSystem : InstancedMonoBehaviour<DialogSystem> {

	/// <summary>
	/// Keys are the names callers pass to StartDialogTree. The first constructor argument is the
	/// tree's KeyLock, which need not match the key, so trees that share a lock string play only
	/// once between them. An empty lock lets a tree replay every time.
	/// </summary>
	public Dictionary<string, DialogTree> DialogTrees = new Dictionary<string, DialogTree>() {
		{ "Debug", Dialogs.CrystalDialog01 },
		{ "Igor_AttackIntro", Dialogs.Igor_AttackIntro },
		{ "Igor_AvoidIntro", Dialogs.Igor_AvoidIntro },
		{ "Igor_TapIntro", Dialogs.Igor_TapIntro },
		{ "Igor_AvoidIntro2", Dialogs.Igor_AvoidIntro2 },
		{ "Igor_StunFleeIntro", Dialogs.Igor_StunFleeIntro },
		{ "Igor_IfAttacked", Dialogs.Igor_IfAttack },
		{"Door01Locked", new DialogTree("Door01Locked", 
		                                  new DialogActionText("Tlob_portrait_3", 	"I think the door is locked.",										IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Nate_portrait_3", 	"Locked? What do you mean locked?",									IconPos.RIGHT, 	0.02f),
		                                  new DialogActionText("Tlob_portrait_2", 	"I think we need to find a key for\nthat keypad, Nate",				IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Nate_portrait_5", 	"What? No, step back, let me\nhandle this.",							IconPos.RIGHT, 	0.02f),
		                                  new DialogActionClearSpeaker(true, true),
		                                  new DialogActionText("Nate_portrait_4", 	"Arrrrrrrrrhh!!!!\n<Nate slams into the door>",						IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Nate_portrait_2", 	"Uhmf!",																IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Tlob_portrait_2", 	"Nate, lets find the key",												IconPos.RIGHT, 	0.02f)
		                                  )},
		{"Door01LockedAgain", new DialogTree(string.Empty,
		                                  new DialogActionText("Tlob_portrait_3", 	"Nate, we need to find the key",													IconPos.LEFT,  	0.02f)
		                                  )},
		{"KeypadLockedNoKey", new DialogTree(string.Empty,
		                                  new DialogActionText("Tlob_portrait_3", 	"I think we need a key for this",													IconPos.LEFT,  	0.02f)
		                                  )},
		{"Adv1_Lizard_Block", new DialogTree("Adv1_Lizard_Block",
		                                   new DialogActionText("Tlob_portrait_3", 	"Uh, Nate, that lizard is in our\nway",											IconPos.LEFT,  	0.02f),
		                                   new DialogActionText("Nate_portrait_5", 	"Well, yeah! Obviously!",														IconPos.RIGHT, 	0.02f)
		                                   )},
		{"AttackIntroduction", new DialogTree("AttackIntroduction",	
		                                  new DialogActionText("Nate_portrait_2", 	"Dont worry Tlob, I've got\nthis under control!",									IconPos.LEFT, 	0.02f),
		                                  new DialogActionText("Tlob_portrait_4", 	"Sure thing!",																		IconPos.RIGHT, 	0.02f)
		                                  )},
		{"DefendIntroduction", new DialogTree("DefendIntroduction",
		                                  new DialogActionText("Tlob_portrait_3", 	"Uhh, Nate, I think you should be careful.",										IconPos.RIGHT,	0.02f),
		                                  new DialogActionText("Nate_portrait_1", 	"Gotcha!",																			IconPos.LEFT, 	0.02f),
		                                  new DialogActionClearSpeaker(true, false),
		                                  new DialogActionText("Tlob_portrait_3", 	"Nate, I'm serious, dont let nit hit you!\nIts dangerous!",							IconPos.RIGHT,	0.02f),
		                                  new DialogActionText("Tlob_portrait_1", 	"I think if you do it right, you can stun\nit and we can get outta here!",			IconPos.RIGHT,	0.02f)
		                                  )},
		{"FleeIntroduction", new DialogTree("FleeIntroduction", 
		                                  new DialogActionText("Tlob_portrait_1", 	"Yes! Exactly! This is our chance.\nLets go, Nate!",									IconPos.LEFT, 	0.02f),
		                                  new DialogActionText("Nate_portrait_5", 	"Told you i could do it, Tlob",														IconPos.LEFT,  	0.02f),
		                                  new DialogActionClearSpeaker(false, true),
		                                  new DialogActionText("Tlob_portrait_3", 	"...",																				IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Tlob_portrait_1", 	"Lets just get out of here",														IconPos.LEFT,  	0.02f)
		                                  )},
		{"So this is the doh event", new DialogTree("Door01LockedAgain",
		                                  new DialogActionText("Tlob_portrait_3", 	"Nate, we need to find the key",												IconPos.LEFT,  	0.02f),
		                                  new DialogActionText("Nate_portrait_1", 	"Gotcha!",																		IconPos.RIGHT, 	0.02f)
		                                  )},
		{"Door01_BuildUp", new DialogTree("Door01_BuildUp",
		                                  new DialogActionText("Tlob_portrait_3", 	"Hm, dooh.....it's locked",														IconPos.LEFT,  	0.02f)
		                                  )},
		{"Box", new DialogTree("Box",
		                                  new DialogActionText("Tlob_portrait_4", 	"I found a key for the door!",													IconPos.RIGHT, 	0.02f),
		                                  new DialogActionClearSpeaker(true, true),
		                                  new DialogActionText("Nate_portrait_5", 	"",	IconPos.LEFT, 0.02f)
		                                  )}
	};
	
	public UILabel TextLabel;
	public UISprite Background;
	public UISprite TalkerLeft;
	public UISprite TalkerRight;

	/// <summary>
	/// Holds the lock of every tree that has started; nothing here removes entries, so a locked
	/// tree stays blocked while this component lives.
	/// </summary>
	public List<string> usedLocks = new List<string>();

	public UISprite SpeechMarkerLeft, SpeechMarkerRight;

	public bool GoNext, IsShown;
	private float currentStartTime;
	/// <summary>
	/// Set only once the current text has finished typing; Update advances only while both this and
	/// GoNext are true.
	/// </summary>
	public bool WaitingForInput;
	/// <summary>
	/// Starts each tree at -1 so the first DoNextAction lands on index 0.
	/// </summary>
	private int currentActionIndex;
 
	DialogTree currentTree;
	private Action onFinished;

	private void Awake() {
		Hide();
	}

	private void Update() {
		if (currentTree == null) {
			return;
		}
		// This runs before input is read, so a press advances on the following frame.
		if (WaitingForInput && GoNext) {
			DoNextAction();
		}
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
			// Presses in the first 0.1 s after a tree starts are ignored; a tree started at 10.00
			// s accepts input from 10.10 s.
			if(Time.time >= (currentStartTime + 0.1f)) {
				GoNext = true;
			}
		}
	}

	private void Show() {
		Background.enabled = true;
		TextLabel.enabled = true;
		TalkerLeft.enabled = true;
		TalkerRight.enabled = true;
		SpeechMarkerLeft.enabled = false;
		SpeechMarkerRight.enabled = false;
		TalkerRight.spriteName = "empty";
		TalkerLeft.spriteName = "empty";
		IsShown = true;

		collider.enabled = true;
	}

	private void Hide() {
		TalkerLeft.enabled = false;
		Background.enabled = false;
		TextLabel.enabled = false;
		TalkerRight.enabled = false;
		SpeechMarkerLeft.enabled = false;
		SpeechMarkerRight.enabled = false;
		IsShown = false;

		collider.enabled = false;
	}
	
	/// <summary>
	/// An unknown treeName throws KeyNotFoundException. A locked tree that already ran returns
	/// before Show and leaves the running tree's onFinished as it was; its own is never called.
	/// </summary>
	public void StartDialogTree(string treeName, Action onFinished = null) {
		GoNext = false;
		if(DialogTrees[treeName].KeyLock != string.Empty) {
			if(usedLocks.Contains(DialogTrees[treeName].KeyLock)) {
				return;
			}
			else {
				usedLocks.Add(DialogTrees[treeName].KeyLock);
			}
		}
		this.onFinished = onFinished;
		currentActionIndex = -1;
		// Show blanks both portraits before the first action runs, so that action draws on an
		// empty panel.
		Show();
		currentTree = DialogTrees[treeName];
		currentStartTime = Time.time;
		DoNextAction();

	}
	
	public void StartDialogTree(DialogTree tree, Action onFinished = null) {
		GoNext = false;
		if(tree.KeyLock != string.Empty) {
			if(usedLocks.Contains(tree.KeyLock)) {
				return;
			}
			else {
				usedLocks.Add(tree.KeyLock);
			}
		}
		this.onFinished = onFinished;
		currentActionIndex = -1;
		Show();
		currentTree = tree;
		currentStartTime = Time.time;
		DoNextAction();
	}

	public void SetSpeaker(IconPos pos, string icon) {
		// An empty icon hides both speech markers but blanks only the right portrait; the left
		// keeps its sprite.
		if (icon == string.Empty) {
			SpeechMarkerLeft.enabled = false;
			SpeechMarkerRight.enabled = false;
			TalkerRight.spriteName = "empty";
		}
		else {
			// A position other than RIGHT or LEFT changes nothing; the 4.25 factor multiplies
			// whatever scale MakePixelPerfect leaves.
			if(pos == IconPos.RIGHT) {
				SpeechMarkerLeft.enabled = false;
				SpeechMarkerRight.enabled = true;
				Debug.Log("Setting right sprite to " + icon);
				TalkerRight.spriteName = icon;
				TalkerRight.MakePixelPerfect();
				TalkerRight.transform.localScale *= 4.25f;
			}
			if(pos == IconPos.LEFT) {
				SpeechMarkerLeft.enabled = true;
				SpeechMarkerRight.enabled = false;
				Debug.Log("Setting left sprite to " + icon);
				TalkerLeft.spriteName = icon;
				TalkerLeft.MakePixelPerfect();
				TalkerLeft.transform.localScale *= 4.25f;
			}
		}
	}
	
	public void DisplayText(string text, float delayPerCharacters) {
		StartCoroutine(displayText(text, delayPerCharacters));
	}
	
	/// <summary>
	/// Grows a prefix of text in TextLabel, one step per delay: "Hi" at 0.02 shows "", then "H"
	/// 0.02 s later, then the full text.
	/// </summary>
	private IEnumerator displayText(string text, float delayPerCharacters) {
		int i = 0;
		while (i <= text.Length)
		{
			// A press while typing jumps to the end, and the flag is cleared after the loop, so
			// that press completes the text without also advancing.
			if (GoNext) {
				i = text.Length;
			}
			
			if (i >= text.Length) {
				break;
			}
			
			// A run from '[' to the next ']' appears in one step: for "[x]ab" the label shows
			// "[x]", then "[x]a", then the full text.
			if (text[i] == '[') {
				while (true) {
					if (text[i] == ']') {
						i++;
						TextLabel.text = text.Substring(0, i);
						break;
					}
					i++;
				}
			}
			
			TextLabel.text = text.Substring(0, i);
			yield return new WaitForSeconds(delayPerCharacters);
			i++;
		}
		
		TextLabel.text = text;
		GoNext = false;
		WaitingForInput = true;
	}

	/// <summary>
	/// Called for the first action by StartDialogTree, by Update after a press, and directly by
	/// actions that need no input.
	/// </summary>
	public void DoNextAction() {
		GoNext = false;
		WaitingForInput = false;
		currentActionIndex++;
		// An empty tree ends on its first call. The tree is cleared and the panel hidden before
		// onFinished runs, so the callback can start another tree without it being undone
		// afterwards.
		if(currentActionIndex >= currentTree.Dialogs.Count) {
			currentTree = null;
			Hide();
			if(onFinished != null) {
				onFinished();
			}
		}
		else {
			// Each action must call DoNextAction itself or start typing that ends in
			// WaitingForInput; otherwise the tree stalls.
			currentTree.Dialogs[currentActionIndex].Execute(this);
		}
	}

	/// <summary>
	/// A tree with an empty lock reports false unless an empty string has been put in the public
	/// usedLocks list, because StartDialogTree never adds one.
	/// </summary>
	public bool IsDialogLocked(string treeName) {
		return usedLocks.Contains(DialogTrees[treeName].KeyLock);
	}

}

public class DialogTree {
	public List<DialogAction> Dialogs = new List<DialogAction>();
	public string KeyLock;
	public DialogTree(string keyLock, params DialogAction[] actions) {
		this.KeyLock = keyLock;
		Dialogs.AddRange(actions);
	}
}

/// <summary>
/// The default Execute does nothing and never advances, so a subclass must override it.
/// </summary>
public abstract class DialogAction {

	public virtual void Execute(DialogSystem currentsystem) {

	}
}

public class DialogActionClearSpeaker : DialogAction {
	public bool ClearLeft, ClearRight;
	
	public DialogActionClearSpeaker(bool left, bool right) {
		ClearLeft = left;
		ClearRight = right;
	}

	/// <summary>
	/// Passing the literal "empty" takes SetSpeaker's icon branch, which sets that side's portrait
	/// to the "empty" sprite and turns its marker on; clearing both sides leaves the right marker
	/// on. It then advances without waiting.
	/// </summary>
	public override void Execute(DialogSystem currentsystem) {
		Debug.Log("Executing clear");
		if(ClearLeft) {
			currentsystem.SetSpeaker(IconPos.LEFT, "empty");
		}

		if(ClearRight) {
			currentsystem.SetSpeaker(IconPos.RIGHT, "empty");
		}
		currentsystem.DoNextAction();
	}
}
