using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 13 to 15 (tap tutorial, event dialog and global keys, level restart) and the rules under them.
[Collection("Engine")]
public class MiscJobsTests
{
	static GameObject Child(GameObject parent, string name)
	{
		return SceneKit.Go(name, parent);
	}

	static void Run(float seconds)
	{
		// The step count is seconds divided by Player.FrameTime, rounded to the nearest whole
		// frame, so a duration under half a frame runs no steps.
		for (int i = Mathf.RoundToInt(seconds / Player.FrameTime); i > 0; i--) Player.Step();
	}

	static void Tap()
	{
		// Down and up happen in separate frames, so each tap also moves time forward by two
		// frames.
		Player.KeyDown(KeyCode.Mouse0); Player.Step();
		Player.KeyUp(KeyCode.Mouse0); Player.Step();
	}

	// The tutorial's part of the scene: its hidden panel with the text and the three-zone circles, and what the circles call.
	static TutorialSystem Tutorial()
	{
		TutorialSystem system = null;
		var prefab = Player.Prefab("TapCircle");
		var circle = prefab.AddComponent<TapCircle>();
		circle.whiteRing = Child(prefab, "WhiteRing");
		circle.colorZones = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			circle.colorZones[i] = Child(prefab, "Zone" + i);
			circle.colorZones[i].AddComponent<UISprite>();
			// The zones scale to 0.35, 0.55 and 0.75, so Zone0 is the smallest and Zone2 the
			// largest.
			circle.colorZones[i].transform.localScale = Vector3.one * (0.35f + 0.2f * i);
		}
		// The builder runs inside LoadScene, so the captured system stays null until that call.
		Player.SceneBuilder = () =>
		{
			new GameObject("GameHandler").AddComponent<GameHandler>();
			var sounds = new GameObject("SoundManager").AddComponent<SoundManager>();
			sounds.managers = new List<SoundClipManager>();
			sounds.Clips = new List<AudioClip>();
			Child(sounds.gameObject, "UI").AddComponent<AudioSource>().gameObject.AddComponent<SoundClipManager>();
			system = new GameObject("TutorialSystem").AddComponent<TutorialSystem>();
			var panel = Child(system.gameObject, "Panel");
			system.TextLabel = Child(panel, "Text").AddComponent<UILabel>();
			Child(panel, "TapCircles").AddComponent<TapCircleCreator>().circlePrefab = prefab;
		};
		Player.LoadScene();
		Player.Step();
		return system;
	}

	[Fact]
	public void BothTapTutorialsRepeatAWrongStepAndCloseOnTheLastTap()
	{
		var system = Tutorial();
		// Child 0 is the Panel made by the builder, and it starts hidden until a tutorial is
		// shown.
		var panel = system.transform.GetChild(0).gameObject;
		Assert.False(panel.activeSelf);
		var log = new StringWriter();
		var output = Player.Out;
		// The writer is put back in the finally block so later tests in the collection write to
		// the original output.
		Player.Out = log;
		int finished = 0;
		try
		{
			// Attack: outer, inner, then the red middle; a middle tap on the outer step repeats it. Its close opens the defend one.
			system.DisplayTutorial(new AttackTutorialScript(), () => { finished++; system.DisplayTutorial(new DefendTutorialScript(), () => finished++); });
			// The defend tutorial opens from the attack's close callback, so finished reaches 1
			// while the panel is still shown.
			Assert.True(panel.activeSelf);
			Run(3.6f); Tap();
			Run(1); Tap();
			Assert.Contains("Great job", system.TextLabel.text);
			Run(3.4f); Tap();
			Assert.Contains("red part", system.TextLabel.text);
			Run(2.55f); Tap();
			Assert.Equal(0, finished);
			Run(1); Tap();
			Assert.Equal(1, finished);
			Assert.True(panel.activeSelf);

			// Defend: an early tap is a miss and repeats; a hit explains its zone, then two taps close it.
			Run(10.2f); Tap();
			Assert.Equal("You missed. Try again", system.TextLabel.text);
			Run(1.1f); Tap();
			Assert.Contains("[FF0000]Critical", system.TextLabel.text);
			Run(1); Tap();
			Assert.Contains("flee", system.TextLabel.text);
			Run(1); Tap();
			Assert.Equal(2, finished);
			Assert.False(panel.activeSelf);
		}
		finally { Player.Out = output; }
		// The ids are kept in the order they were logged: the wrong middle tap on the outer step
		// comes first, then the retried outer tap.
		var received = Regex.Matches(log.ToString(), @"Received for id: (.*)\r?\n").Select(m => m.Groups[1].Value);
		Assert.Equal(new[] { "tut circle outer MIDDLE", "tut circle outer OUTER", "tut circle innner INNER", "tut circle red MIDDLE" }, received);
		// The defend outer circle starts twice because the early miss repeats that step.
		Assert.Equal(2, Regex.Matches(log.ToString(), "Starting tap circle defendoutertap").Count);
	}

	[Fact]
	public void CircleZonesFollowTheShrinkingRing()
	{
		// Passing true also finds inactive components, which is needed because the panel is
		// hidden.
		var creator = Tutorial().GetComponentsInChildren<TapCircleCreator>(true)[0];
		creator.transform.parent.gameObject.SetActive(true);
		var results = new List<TapCircleResult>();
		// Ring at 1 - t: too early, outer, middle, inner, below 0.6875 of the inner zone, never tapped; a second tap is not read.
		foreach (float t in new[] { 0.1f, 0.35f, 0.55f, 0.7f, 0.8f, 2f })
		{
			// A new circle starts on each pass, and its result is added to results in the order
			// the circles finish.
			creator.StartTapFeature(1, 0, 0, 0, Vector3.zero, "c", (id, r) => results.Add(r));
			Run(t);
			// The run with t of 2 gets no tap, and Run(1) gives every circle time to end before
			// the next one starts.
			if (t < 1) { Tap(); Tap(); }
			Run(1);
		}
		Assert.Equal(new[] { TapCircleResult.FAILED, TapCircleResult.OUTER, TapCircleResult.MIDDLE, TapCircleResult.INNER, TapCircleResult.FAILED, TapCircleResult.FAILED }, results);
	}

	[Fact]
	public void ModalDialogRefusesASecondAndAnswersThroughHandlerAndBroadcastAndArrowsMute()
	{
		Player.SceneBuilder = () => new GameObject("GameHandler").AddComponent<GameHandler>();
		Player.LoadScene();
		var heard = new List<string>();
		DialogResponse broadcast = (d, r) => heard.Add("broadcast " + d.DialogText + " " + r);
		// The broadcast handler is registered on a static event, so it is removed in finally to
		// keep it out of other tests.
		EventMessageSystem.MessageEventDialogResponse.RegisterHandler(broadcast);
		try
		{
			var handler = GameHandler.Instance;
			handler.DisplayEventModalDialog("Open?", EventDialogType.YES_NO, (d, r) => { heard.Add("handler " + r); d.Close(); });
			Player.Step();
			// The open YES_NO box makes a second call return null.
			Assert.Null(handler.DisplayEventModalDialog("Other", EventDialogType.OK));
			Player.Step();
			// GetRange skips the first drawn entry and checks the box text and its two buttons.
			Assert.Equal(new[] { "Box Open?", "Button Yes", "Button No" }, GUILayout.Drawn.GetRange(1, 3));
			GUILayout.Press("No"); Player.Step();
			// The extra step lets a frame pass after the close, so nothing is drawn.
			Player.Step();
			Assert.Empty(GUILayout.Drawn);

			handler.DisplayEventModalDialog("Locked.", EventDialogType.OK, (d, r) => heard.Add("handler " + r));
			// This box has no Yes button, so pressing Yes adds nothing to heard.
			GUILayout.Press("Yes"); Player.Step();
			GUILayout.Press("Ok"); Player.Step();
			// For each answer the handler runs before the broadcast.
			Assert.Equal(new[] { "handler NO", "broadcast Open? NO", "handler OK", "broadcast Locked. OK" }, heard);
			// Not closed by its handler, the Ok box stays and keeps refusing others.
			Assert.Null(handler.DisplayEventModalDialog("Other", EventDialogType.OK));
		}
		finally { EventMessageSystem.MessageEventDialogResponse.UnregisterHandler(broadcast); }

		// The down arrow mutes the listener and the up arrow sets the volume back to full.
		Player.KeyDown(KeyCode.DownArrow); Player.Step(); Player.KeyUp(KeyCode.DownArrow);
		Assert.Equal(0f, AudioListener.volume);
		Player.KeyDown(KeyCode.UpArrow); Player.Step(); Player.KeyUp(KeyCode.UpArrow);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void XTogglesTheMenuButtonAndBShakesTheComicCamera()
	{
		var o = HostRunner.Play("wait 0.5\nkey X\nshow Menu/MenuButton/PopUpCollider\nkey X\nshow Menu/MenuButton/PopUpCollider\n"
			+ "point Page_00\nkey B\npoint Page_00\nwait 1\npoint Page_00");
		// The first X disables the pop-up collider and the second enables it again.
		var colliders = Regex.Matches(o, @"\[BoxCollider\] enabled=(\w+)").Select(m => m.Groups[1].Value);
		Assert.Equal(new[] { "False", "True" }, colliders);
		// B moves the Page_00 point away from where it was, and one second later it is back in the
		// same place.
		var at = Regex.Matches(o, @"mouse at (\S+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.NotEqual(at[0], at[1]);
		Assert.Equal(at[0], at[2]);
	}

	[Fact]
	public void RestartButtonLoadsTheSceneAgainFromTheCover()
	{
		// Space leaves the cover for Page1_1, and the restart loads the scene again at Cover1_1.
		var o = HostRunner.Play("wait 1\nkey Space\nwait 3\nshow Comic Input Handler\nclick RestartLevelButton\nwait 0.5\nshow Comic Input Handler");
		var at = Regex.Matches(o, @"CurrentWaypoint=(\w+)").Select(m => m.Groups[1].Value);
		Assert.Equal(new[] { "Page1_1", "Cover1_1" }, at);
	}
}
