using System;
using UnityEngine;
using Xunit;

// The rules under the adventures: TutorialScript's handling of the key, the chest, the door and the keypad,
// on objects made in the test process.
[Collection("Engine")]
public class AdventureRulesTests
{
	TutorialScript story;
	DialogSystem dialog;
	NewComicInputHandler comic;
	PlayerInventory inventory;
	GameObject[] lights;
	UILabel popup;

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return SceneKit.Add<T>(SceneKit.Go(name, parent));
	}

	static TriggerBase Trigger(string name, bool oneTimeUse = false)
	{
		var tb = Child<TriggerBase>(null, name);
		tb.TriggerName = name;
		tb.OneTimeUse = oneTimeUse;
		return tb;
	}

	static void Frames(float seconds)
	{
		for (int i = 0; i < seconds * 60; i++) Player.Step();
	}

	// The story with what it reaches from the key, door and keypad cases; its handlers leave the static
	// message lists when the test is done.
	void Play(Action<TriggerBase, TriggerBase, TriggerBase> test)
	{
		TriggerBase door = null, keypad = null, chest = null;
		Player.SceneBuilder = () =>
		{
			inventory = Child<PlayerInventory>(null, "PlayerInventory");
			dialog = SceneComic.Dialog(null);
			var items = Child<ItemPopupHandler>(null, "ItemPopup");
			items.Popup = items.gameObject;
			popup = items.Label = Child<UILabel>(items.gameObject, "Label");
			var pages = new GameObject("Comic");
			comic = Child<NewComicInputHandler>(pages, "Comic Input Handler");
			comic.ComicCamera = Child<Camera>(null, "Comic Camera");
			comic.CurrentWaypoint = Child<ComicWaypoint>(pages, "Page12_AdventureMid");
			Child<ComicWaypoint>(pages, "Page12_Adventure_Computer_First");
			Child<ComicControlButton>(null, "BACKWARDS").Type = ComicControlButton.ControlType.BACKWARDS;
			lights = new GameObject[3];
			string[] doors = { "Adventure01_Cave_Mid/TechDoorway", "Adventure01_Ext_First/Doorway", "Adventure01_Ext_First_Challenge/Doorway" };
			for (int i = 0; i < 3; i++)
			{
				var names = doors[i].Split('/');
				var openable = Child<TechDoorOpenable>(new GameObject(names[0]), names[1]);
				openable.GreenLight = lights[i] = new GameObject("GreenLight");
				lights[i].SetActive(false);
			}
			door = Trigger("Door01");
			keypad = Trigger("Door01_Keypad");
			chest = Trigger("Key01Chest", true);
			var open = chest.gameObject.AddComponent<Openable>();
			open.AnimationToPlay = "Open";
			open.PlayAnimationOn = chest.gameObject.AddComponent<Animation>();
			open.PlayAnimationOn.AddClip("Open", 1);
			story = Child<TutorialScript>(null, "TutorialScript");
		};
		Player.LoadScene();
		Player.Step();
		try { test(door, keypad, chest); }
		finally
		{
			TutorialScript.HasKilledAdventure01Lizard = false;
			EventMessageSystem.MessageEventEventTriggerClicked.UnregisterHandler((EventTriggerClicked)Delegate.CreateDelegate(typeof(EventTriggerClicked), story, "HandleEventClick"));
			foreach (var msg in new[] { "MovingFromWaypoint", "ArrivedAtWaypoint" })
				EventMessageSystem.MessageEventEventCustomEvent.UnregisterHandler("Comic:" + msg, (CustomEvent)Delegate.CreateDelegate(typeof(CustomEvent), story, msg));
		}
	}

	// Clicks the trigger and lets its dialog type to the end.
	string Said(TriggerBase tb)
	{
		dialog.TextLabel.text = "";
		tb.Trigger();
		Frames(1.5f);
		return dialog.TextLabel.text;
	}

	[Fact]
	public void WithoutTheKeyDoorAndKeypadExplainAndWithItTheKeypadOpensAllThreeDoorsOnce()
	{
		Play((door, keypad, chest) =>
		{
			Assert.Equal("I think the door is locked.", Said(door));
			Assert.Equal("Nate, we need to find the key", Said(door));
			Assert.Equal("I think we need a key for this", Said(keypad));
			Assert.All(lights, l => Assert.False(l.activeSelf));

			inventory.AddItem(new NamedQuestItem("Key"));
			Assert.Equal("", Said(keypad));
			Assert.All(lights, l => Assert.True(l.activeSelf));
			Assert.True(story.KeypadUsed);
			Assert.Equal("Page12_AdventureMid", comic.CurrentWaypoint.name);

			// Once the keypad is used the door goes through at once.
			Assert.Equal("", Said(door));
			Assert.Equal("Page12_Adventure_Computer_First", comic.CurrentWaypoint.name);
		});
	}

	[Fact]
	public void TheKeyChestWaitsForTheLizardThenGivesTheKeyOnceAndTheDoorOpensBeforeItMoves()
	{
		Play((door, keypad, chest) =>
		{
			Assert.StartsWith("Uh, Nate, that lizard is in our", Said(chest));
			Assert.True(chest.Enabled);
			Assert.Null(inventory.GetItemFromName("Key"));

			TutorialScript.HasKilledAdventure01Lizard = true;
			chest.Trigger();
			Assert.True(chest.GetComponent<Animation>().IsPlaying("Open"));
			Assert.False(chest.Enabled);
			Frames(1.2f);
			Assert.NotNull(inventory.GetItemFromName("Key"));
			Assert.Equal("Found item:[FFFF00]Key", popup.text);

			// A used one-time trigger sends nothing more: no second key.
			chest.Trigger();
			Frames(1.2f);
			Assert.Single(inventory.QuestItems);

			// With the key the door's first click opens the three doors and stays; the next goes through.
			Said(door);
			Assert.All(lights, l => Assert.True(l.activeSelf));
			Assert.Equal("Page12_AdventureMid", comic.CurrentWaypoint.name);
			Said(door);
			Assert.Equal("Page12_Adventure_Computer_First", comic.CurrentWaypoint.name);
		});
	}
}
