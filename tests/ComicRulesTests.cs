using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules under reading and dialogs, on objects made in the test process.
[Collection("Engine")]
public class ComicRulesTests
{
	static void Fresh(Action build)
	{
		Player.SceneBuilder = build;
		Player.LoadScene();
		Player.Step();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Player.Step();
	}

	static void Press(KeyCode key)
	{
		Player.KeyDown(key);
		Player.Step();
		Player.KeyUp(key);
		Player.Step();
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return SceneKit.Add<T>(SceneKit.Go(name, parent));
	}

	// Waypoints four units apart, each leading to the next, with the input handler at the first and the dialog box.
	static NewComicInputHandler Chain(params string[] names)
	{
		var comic = new GameObject("Comic");
		ComicWaypoint last = null;
		for (int i = 0; i < names.Length; i++)
		{
			var w = Child<ComicWaypoint>(comic, names[i]);
			w.transform.localPosition = new Vector3(0, -4f * i, 0);
			w.MovementCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			if (last != null) last.Next = w;
			last = w;
		}
		var input = Child<NewComicInputHandler>(comic, "Comic Input Handler");
		input.ComicCamera = new GameObject("Camera").AddComponent<Camera>();
		input.CurrentWaypoint = comic.transform.Find(names[0]).GetComponent<ComicWaypoint>();
		SceneComic.Dialog(null);
		return input;
	}

	[Fact]
	public void WaypointMovesFollowTheChainAndStopUnderLocks()
	{
		NewComicInputHandler input = null;
		ComicControlButton forward = null;
		var arrived = new List<string>();
		EventMessageSystem.MessageEventEventCustomEvent.RegisterHandler("Comic:ArrivedAtWaypoint", d => arrived.Add(((ComicWaypoint)d[0]).name));
		Fresh(() =>
		{
			input = Chain("A", "B", "C");
			forward = new GameObject("Forward").AddComponent<ComicControlButton>();
			forward.gameObject.AddComponent<BoxCollider>();
			forward.InputHandler = input.gameObject;
		});
		var cam = input.ComicCamera.transform;
		Assert.Equal(new Vector3(0, 3.5f, 0), cam.position);

		// The FORWARD button moves along Next; a second move waits for the first to end.
		Assert.True(UICamera.Click(forward.gameObject));
		Assert.False(input.MoveToNext());
		Assert.Equal("B", input.CurrentWaypoint.name);
		Frames(90);
		Assert.Equal(new Vector3(0, -0.5f, 0), cam.position);
		Assert.Equal(new[] { "B" }, arrived);
		Assert.Equal(1, input.Page);

		// Locks count to one at most, so one unlock frees them all; the button holds still while locked or disabled.
		input.LockMovement();
		input.LockMovement();
		UICamera.Click(forward.gameObject);
		input.UnlockMovement();
		Assert.False(input.IsMovementLocked);
		forward.Disabled = true;
		UICamera.Click(forward.gameObject);
		Frames(90);
		Assert.Equal("B", input.CurrentWaypoint.name);

		// Back along the chain to the start, where Page stays at zero and nothing moves.
		input.MoveToPrevious();
		Frames(90);
		Assert.Equal(new Vector3(0, 3.5f, 0), cam.position);
		Assert.True(input.MoveToPrevious());
		Assert.False(input.IsMoving);
		Assert.Equal(0, input.Page);
		Assert.Equal(new[] { "B", "A" }, arrived);
	}

	[Fact]
	public void DialogTypesTagsWholeAdvancesOnInputAndRunsALockedTreeOnce()
	{
		DialogSystem ds = null;
		Fresh(() => ds = SceneComic.Dialog(null));
		int finished = 0;
		const string first = "[00BFFF]Crystals[000000], Nate..";
		var tree = new DialogTree("CrystalTest",
			new DialogActionText("Nate_portrait_1", first, IconPos.LEFT, 0.02f),
			new DialogActionText("Tlob_portrait_1", "Gotcha!", IconPos.RIGHT, 0.02f));
		ds.StartDialogTree(tree, () => finished++);
		Assert.True(ds.IsShown);
		Assert.Equal("Nate_portrait_1", ds.TalkerLeft.spriteName);
		Assert.True(ds.SpeechMarkerLeft.enabled && !ds.SpeechMarkerRight.enabled);

		// Too early after the start, Space is ignored; the text then types letter by letter, each tag whole.
		Press(KeyCode.Space);
		var shown = new List<string>();
		for (int i = 0; i < 40 && !ds.WaitingForInput; i++)
		{
			Player.Step();
			shown.Add(ds.TextLabel.text);
		}
		Assert.Equal(first, shown.Last());
		Assert.True(shown.Distinct().Count() > 10);
		Assert.All(shown, t => Assert.True(first.StartsWith(t) && t.LastIndexOf('[') <= t.LastIndexOf(']')));

		// The next press advances; a press while typing completes the line; the last press ends the tree.
		Press(KeyCode.Space);
		Assert.Equal("Tlob_portrait_1", ds.TalkerRight.spriteName);
		Press(KeyCode.Space);
		Assert.Equal("Gotcha!", ds.TextLabel.text);
		Press(KeyCode.Space);
		Assert.False(ds.IsShown);
		Assert.Equal(1, finished);

		// A tree with a lock is not shown again, and its callback is not called.
		ds.StartDialogTree(tree, () => finished++);
		Assert.False(ds.IsShown);
		Assert.Equal(1, finished);
		Assert.False(ds.IsDialogLocked("Door01Locked"));
		ds.StartDialogTree("Door01Locked");
		Assert.True(ds.IsDialogLocked("Door01Locked"));
	}

	[Fact]
	public void ASwipeReleasedAtTheWaypointBoundMovesOn()
	{
		NewComicInputHandler input = null;
		Fresh(() =>
		{
			input = Chain("A", "B");
			input.ComicCamera.gameObject.AddComponent<Rigidbody>();
			var swipe = input.ComicCamera.gameObject.AddComponent<NewPageSwipe>();
			swipe.CamHolder = swipe.gameObject;
			swipe.TopClampPosition = new Vector2(0, 3.5f);
			new GameObject("Menu") { tag = "Menu" }.AddComponent<MenuAnimationControl>();
		});
		UICamera.hoveredObject = null;

		// Dragging the mouse up pulls the camera down onto its waypoint's bound; letting go there moves on.
		Player.MoveMouse(new Vector3(500, 300, 0));
		Player.KeyDown(KeyCode.Mouse0);
		Player.Step();
		for (int y = 310; y <= 340; y += 10)
		{
			Player.MoveMouse(new Vector3(500, y, 0));
			Player.Step();
		}
		Player.KeyUp(KeyCode.Mouse0);
		Player.Step();
		Frames(90);
		Assert.Equal("B", input.CurrentWaypoint.name);
		Assert.Equal(new Vector3(0, -0.5f, 0), input.ComicCamera.transform.position);
	}

	[Fact]
	public void UnlockGivesTheCameraItsFullViewAndAFrameIndexPlaysItsClipWhileReading()
	{
		ComicCamera comic = null;
		Camera room = null;
		Fresh(() =>
		{
			comic = new GameObject("Comic Camera").AddComponent<Camera>().gameObject.AddComponent<ComicCamera>();
			comic.gameObject.AddComponent<Animation>();
			for (int i = 0; i < 4; i++) comic.animation.AddClip("Animation" + i, 1);
			comic.gameObject.AddComponent<ComicReadingScript>().DelayTime = 1;
			room = SceneKit.Cam("Room", null, 0, 0, 0);
		});
		comic.LockCameraToPoint(room, new Vector3(1, 1, 10));
		Player.Step();
		Assert.NotEqual(new Rect(0, 0, 1, 1), room.rect);
		comic.UnlockCamera();
		Player.Step();
		Assert.Equal(new Rect(0, 0, 1, 1), room.rect);
		Assert.Equal(SceneKit.Cam("Plain", null, 0, 0, 0).projectionMatrix, room.projectionMatrix);

		// Before the game starts a frame index plays that frame's clip and points past it.
		var reading = comic.GetComponent<ComicReadingScript>();
		reading.StartCoroutine(reading.IndexFrame(2));
		Assert.True(comic.animation.IsPlaying("Animation2"));
		Assert.Equal(3, reading.CurrentAnimation);
	}

	[Fact]
	public void ASecondCrossfadeBeforeTheFirstEndsKeepsTwoSources()
	{
		Fresh(SceneComic.Sounds);
		var music = SoundManager.Instance.GetManager("MUSIC");
		music.FadeToClip("7. What's in here", 0.1f);
		Frames(30);
		music.FadeToClip("4. Stuff gets serious (battle theme 2)", 0.1f);
		Frames(900);
		Assert.NotSame(music.ActiveSource, music.fadeSource);
		Assert.Equal("4. Stuff gets serious (battle theme 2)", music.ActiveSource.clip.name);

		// The next crossfade then fades the playing source out and the other one in.
		music.FadeToClip("choice_wrong", 0.1f);
		Frames(900);
		Assert.False(music.fadeSource.isPlaying);
		Assert.Equal("choice_wrong", music.ActiveSource.clip.name);
		Assert.True(music.ActiveSource.isPlaying);
	}
}
