// The comic: its pages and waypoints, the comic camera, the reading inputs, the index wheel, the page-8 question,
// and the game-wide handlers (dialogs, sounds, item popup, tap tutorial) with their UI.
using System.Collections.Generic;
using UnityEngine;

static class SceneComic
{
	// Each page's waypoints in reading order; page p is centred at y = -20 - 18p, the camera 3.5 above a waypoint.
	static readonly string[][] pages =
	{
		new[] { "Cover1_1" },
		new[] { "Page1_1", "Page1_2" }, new[] { "Page2_1", "Page2_2" }, new[] { "Page3_1", "Page3_2" },
		new[] { "Page4_1", "Page4_2" }, new[] { "Page5_1", "Page5_2" }, new[] { "Page6_1", "Page6_2" },
		new[] { "Page7_1", "Page7_2" }, new[] { "Page8_1", "Page8_2", "Page8_3", "Page8_4" },
		new[] { "Page9_1", "Page9_2" }, new[] { "Page10_1", "Page10_2", "Page10_3" },
		new[] { "Page11_1", "Page11_2", "Page11_3" },
		new[] { "Page12_AdventureMid", "Page12_AdventureTop", "Page12_AdventureBot", "Page12_Adventure_Computer_First",
			"Page12_Adventure_Computer_Second", "Page12_Adventure_Computer_Third", "Page12_Adventure_Computer_Boss" },
		new[] { "Page13_End", "Page13_Form1", "Page13_Form2", "Page13_Cred1", "Page13_Cred2" },
	};
	// Page 12's rooms as panels: the cave on the left (top, middle, below), the outside climbing up on the right.
	static readonly Vector2[] rooms = { new Vector2(-3, 0), new Vector2(-3, 4), new Vector2(-3, -4), new Vector2(3, -4.5f), new Vector2(3, -1.5f), new Vector2(3, 1.5f), new Vector2(3, 4.5f) };

	static readonly Dictionary<string, ComicWaypoint> wp = new Dictionary<string, ComicWaypoint>();
	static GameObject[] pageObjects;
	static GameObject handlerGo, camGo, ui, indexButton, tutorialGo, tutorialCircles, fightBubble, avoidBubble;
	static UIStarLabel[][] tutorialStats;
	static UILabel[] hitpoints = new UILabel[2];
	static UILabel finText;

	public static void Build()
	{
		wp.Clear();
		Pages();
		BuildCamera();
		Handlers();
		UI();
		PageContents();
		Question();
		Sounds();
	}

	static float PageY(int p) { return -20 - 18 * p; }

	static void Pages()
	{
		var comic = SceneKit.Go("Comic");
		handlerGo = SceneKit.Go("Comic Input Handler", comic);
		pageObjects = new GameObject[pages.Length];
		ComicWaypoint last = null;
		int index = 0;
		for (int p = 0; p < pages.Length; p++)
		{
			float y = PageY(p);
			var page = pageObjects[p] = SceneKit.Go("Page_" + p.ToString("00"), null, 0, y, 10);
			page.tag = "Pages";
			SceneKit.Box(page, 12, 16, 0.2f);
			int n = pages[p].Length;
			for (int i = 0; i < n; i++)
			{
				// Camera stops spread evenly down the page; page 12's sit on its room panels.
				Vector2 at = p == 12 ? new Vector2(rooms[i].x, y + rooms[i].y) : new Vector2(0, y + 1.5f * (n - 1) - 3 * i);
				var w = SceneKit.Add<ComicWaypoint>(SceneKit.Go(pages[p][i], comic, at.x, at.y - 3.5f, 0));
				w.MovementCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
				w.SpeechBubbleSpeed = 0.03f;
				w.PageIndex = index++;
				if (last != null) last.Next = w;
				last = w;
				wp[w.name] = w;
			}
		}
	}

	static void BuildCamera()
	{
		var cover = wp["Cover1_1"].transform.position + Vector3.up * 3.5f;
		var cam = SceneKit.Cam("Comic Camera", null, cover.x, cover.y, cover.z);
		camGo = cam.gameObject;
		camGo.tag = "ComicCam";
		SceneKit.Add<ComicCamera>(camGo);
		// The frame clips of the older frame-by-frame reading.
		SceneKit.Clips(camGo, 1, "Animation0", "Animation1", "Animation2", "Animation3", "Animation4", "Animation5", "Animation6", "Animation7");
		SceneKit.Add<ComicReadingScript>(camGo).DelayTime = 1;
		SceneKit.Add<AudioSource>(camGo).clip = SceneKit.Sound("speech_blip");
		SceneKit.Add<SpeechBubbleSound>(camGo);
		SceneKit.Add<Rigidbody>(camGo);

		// The older swipe is made before the newer one, so it sees a drag on a page first.
		var old = SceneKit.Add<PageSwipe>(handlerGo);
		old.Cam = cam;
		var swipe = SceneKit.Add<NewPageSwipe>(camGo);
		swipe.Cam = cam;
		swipe.CamHolder = camGo;
		// The reader may drag back up to the cover, never below the waypoint reached.
		swipe.TopClampPosition = new Vector2(cover.x, cover.y);
		swipe.TopSpeed = 10;
		swipe.StopSpeed = 1;

		var input = SceneKit.Add<NewComicInputHandler>(handlerGo);
		input.ComicCamera = cam;
		input.CurrentWaypoint = wp["Cover1_1"];
		var older = SceneKit.Add<ComicInputHandler>(handlerGo);
		older.PagesCamera = camGo;
		older.ComicCamera = camGo.GetComponent<ComicCamera>();
		older.DebugPageToFade = pageObjects[1];
		older.DebugPageToFade2 = pageObjects[2];

		// Where the first two fights' cameras would be locked into the page (ComicInputHandler's U and I keys).
		Lock("CameraLock_Slime", "Page8_3");
		Lock("CameraLock_2Slime", "Page9_1");
	}

	static void Lock(string name, string at)
	{
		var p = wp[at].transform.position + Vector3.up * 3.5f;
		SceneKit.Go(name, null, p.x - 5, p.y + 1, 10);
	}

	static void Handlers()
	{
		SceneKit.Add<GameHandler>(SceneKit.Go("GameHandler")).PlayerCharacters = new List<PlayerCharacter>();
		// TutorialScript itself is added in Link, so that it wakes after the party it reads.
		tutorialGo = SceneKit.Go("TutorialScript");
	}

	// The dialog box: text, background, a portrait and a speech marker on each side.
	public static DialogSystem Dialog(GameObject parent)
	{
		var dialog = SceneKit.Go("DialogSystem", parent, 0, -3.5f, 0);
		SceneKit.Box(dialog, 15, 3, 0.1f);
		var ds = SceneKit.Add<DialogSystem>(dialog);
		ds.Background = SceneKit.Sprite("Background", dialog, "dialog_background");
		ds.TextLabel = SceneKit.Label("Text", dialog);
		ds.TalkerLeft = SceneKit.Sprite("TalkerLeft", dialog, "empty");
		ds.TalkerRight = SceneKit.Sprite("TalkerRight", dialog, "empty");
		ds.SpeechMarkerLeft = SceneKit.Sprite("SpeechMarkerLeft", dialog, "speech_marker_left");
		ds.SpeechMarkerRight = SceneKit.Sprite("SpeechMarkerRight", dialog, "speech_marker_right");
		ds.TalkerLeft.transform.localPosition = new Vector3(-6, 1, 0);
		ds.TalkerRight.transform.localPosition = new Vector3(6, 1, 0);
		return ds;
	}

	// The NGUI layer, far from the comic and the fights, seen by its own camera ten units in front of it.
	static void UI()
	{
		ui = SceneKit.Go("UIRoot", null, -500, 0, 0);
		var uiCam = SceneKit.Cam("UICamera", ui, 0, 0, -10);
		SceneKit.Add<UICamera>(uiCam.gameObject);

		Dialog(ui);

		var popup = SceneKit.Go("ItemPopup", ui, 0, 0, 0);
		var items = SceneKit.Add<ItemPopupHandler>(popup);
		items.Popup = popup;
		items.Label = SceneKit.Label("Label", SceneKit.Sprite("Window", popup, "popup").gameObject);

		// The reading buttons: the control pair (FORWARD first, so it takes btns[0]), the frame pair and the game start.
		var controls = SceneKit.Go("ComicControlButtons", ui, 0, -5, 0);
		var forward = Control("FORWARD", controls, 6.5f, ComicControlButton.ControlType.FORWARD);
		var back = Control("BACKWARDS", controls, -6.5f, ComicControlButton.ControlType.BACKWARDS);
		forward.Buttons = back.Buttons = new[] { forward.gameObject, back.gameObject };
		var frames = SceneKit.Go("FrameButtons", ui, 0, -4, 0);
		Frame("NextFrame", frames, 5.5f).ForwardButton = true;
		Frame("PreviousFrame", frames, -5.5f).BackWardButton = true;
		var start = SceneKit.Button("StartGameButton", ui, camGo, "StartGame");
		start.transform.localPosition = new Vector3(0, -2, 0);
		SceneKit.Sprite("Label", start, "button_start");

		indexButton = SceneKit.Go("IndexButton", ui, -6.5f, 4.5f, 0);
		indexButton.tag = "IndexButton";
		SceneKit.Box(indexButton, 1, 1, 0.1f);
		SceneKit.Sprite("Icon", indexButton, "index");
		var ib = SceneKit.Add<IndexButton>(indexButton);
		ib.CamCam = camGo;
		ib.MoveButtons = new[] { forward.gameObject, back.gameObject };
		handlerGo.GetComponent<PageSwipe>().IndexButton = indexButton;
		Wheel(uiCam);

		var restart = SceneKit.Go("RestartLevelButton", ui, 6.5f, 4.5f, 0);
		SceneKit.Box(restart, 1, 1, 0.1f);
		SceneKit.Add<RestartLevelButton>(restart);

		// The tap tutorial: its first child is the panel it shows; the circles appear inside it.
		var ts = SceneKit.Go("TutorialSystem", ui, 0, 0, -1);
		var tutorialSystem = SceneKit.Add<TutorialSystem>(ts);
		tutorialSystem.Camera = uiCam;
		var panel = SceneKit.Go("Panel", ts);
		SceneKit.Sprite("Background", panel, "tutorial_background");
		tutorialSystem.TextLabel = SceneKit.Label("Text", panel);
		tutorialCircles = SceneKit.Go("TapCircles", panel);
	}

	static ComicControlButton Control(string name, GameObject parent, float x, ComicControlButton.ControlType type)
	{
		var go = SceneKit.Go(name, parent, x, 0, 0);
		SceneKit.Box(go, 1, 1, 0.1f);
		SceneKit.Sprite("Arrow", go, type == ComicControlButton.ControlType.FORWARD ? "arrow_down" : "arrow_up");
		var b = SceneKit.Add<ComicControlButton>(go);
		b.Type = type;
		b.InputHandler = handlerGo;
		b.ComicCamera = camGo;
		return b;
	}

	static FrameShiftButtons Frame(string name, GameObject parent, float x)
	{
		var go = SceneKit.Go(name, parent, x, 0, 0);
		SceneKit.Box(go, 1, 1, 0.1f);
		SceneKit.Add<Renderer>(go);
		SceneKit.Clips(go, 0.3f, "Click", "ClickAlphaReturn");
		return SceneKit.Add<FrameShiftButtons>(go);
	}

	// The index wheel: one issue per page, two units apart, issue 1 in the middle; dragging it left shows later issues,
	// as far as reached. Its collider is the strip across the screen (15.4 units wide at the UI camera's distance).
	static void Wheel(Camera uiCam)
	{
		var wheel = SceneKit.Go("IssueWheel", ui, 0, 3, 0);
		wheel.tag = "Scroll";
		SceneKit.Box(wheel, 15, 1.5f, 0.1f);
		SceneKit.Add<Rigidbody>(wheel);
		SceneKit.Add<IssueWheelScript>(wheel);
		var swipe = SceneKit.Add<ChapterSwipeScript>(wheel);
		swipe.Scroll = wheel;
		swipe.Cam = uiCam;
		swipe.TopSpeed = 10;
		swipe.StopSpeed = 1;
		swipe._time = 0.1f;
		swipe.LeftPosition = 0;
		swipe.RightPosition = 0;
		for (int p = 1; p < pages.Length; p++)
		{
			var issue = SceneKit.Go("Issue" + p.ToString("00"), wheel, 2 * (p - 1), 0, -0.05f);
			issue.tag = "Issue";
			SceneKit.Box(issue, 1.5f, 1.2f, 0.1f);
			SceneKit.Add<UISprite>(issue).spriteName = "issue_" + p;
			SceneKit.Clips(issue, 0.3f, "PageClick");
			// ClickIssue comes first: SelectPage, updating after it, has the last word on the collider.
			SceneKit.Add<ClickIssue>(issue).Issue = issue;
			var select = SceneKit.Add<SelectPage>(issue);
			select.VisibleAt = wp[pages[p][0]].PageIndex;
			select.ComicInputHandler = handlerGo;
			select.Clamp = -2 * (p - 1);
		}
	}

	static void PageContents()
	{
		Bubble(pageObjects[1], 2, 4, "Nate! Wake up, we're late!", wp["Page1_1"]);
		Bubble(pageObjects[3], 2, 4, "What was [FF0000]that[-] noise?", wp["Page3_1"]);
		Bubble(pageObjects[7], 2, -2, "Tlob, stay behind me.", wp["Page7_2"]);
		Bubble(pageObjects[9], 2, 4, "More slimes? Really?", wp["Page9_1"]);

		var boom = SceneKit.Go("Boom", pageObjects[4], 2, 2, -0.1f);
		SceneKit.Clips(boom, 0.5f, "BoomShake");
		var shake = SceneKit.Add<BoomShake>(boom);
		shake.ActiveAtPoint = wp["Page4_1"];
		shake.BoomDelay = 0.5f;
		shake.BoomSpeed = 1;

		var shield = SceneKit.Go("Shield", pageObjects[10], -2, 0, -0.1f);
		SceneKit.Clips(shield, 1, "ShieldUseFade");
		var fade = SceneKit.Add<ShieldFadeIn>(shield);
		fade.SpeechBubbleWaypoint = wp["Page10_2"];
		fade.speed = 0.5f;
		fade.AnimSpeed = 1;
		fade.Child = SceneKit.Sprite("Glow", shield, "shield_glow").gameObject;

		var skill = SceneKit.Go("CheerSkill", pageObjects[11], 0, -4, -0.1f);
		SceneKit.Add<AudioSource>(skill).clip = SceneKit.Sound("skill_get");
		var spell = SceneKit.Add<GetSpellScripts>(skill);
		spell.SpeechBubbleWaypoint = wp["Page11_3"];
		spell.speed = 1;

		// The heroes' stat cards on page 2, filled by TutorialScript.
		var nate = Stats("NateStats", -3);
		var tlob = Stats("TlobStats", 3);
		tutorialStats = new[] { nate, tlob };

		var fin = SceneKit.Go("FinPanel", pageObjects[13], 0, -6, -0.1f);
		Faded(fin);
		finText = SceneKit.Label("FinText", fin, "Fin");
		finText.alpha = 0;
	}

	static UIStarLabel[] Stats(string name, float x)
	{
		var card = SceneKit.Go(name, pageObjects[2], x, 4, -0.1f);
		var labels = new UIStarLabel[3];
		string[] stats = { "Strength", "Speed", "Intelligence" };
		for (int i = 0; i < 3; i++)
		{
			var row = SceneKit.Go(stats[i], card, 0, -0.5f * i, 0);
			labels[i] = SceneKit.Add<UIStarLabel>(row);
			labels[i].Stars = new List<UISprite>();
			for (int s = 0; s < 3; s++) labels[i].Stars.Add(SceneKit.Sprite("Star" + s, row, "empty"));
		}
		hitpoints[x < 0 ? 0 : 1] = SceneKit.Label("Hitpoints", card);
		return labels;
	}

	static SpeechBubbleScript Bubble(GameObject parent, float x, float y, string text, ComicWaypoint at)
	{
		var go = SceneKit.Go("Bubble", parent, x, y, -0.1f);
		SceneKit.Add<AudioSource>(go);
		SceneKit.Clips(go, 0.5f, "SpeechBubbleFade");
		SceneKit.Add<UIPanel>(go).enabled = false;
		SceneKit.Sprite("Balloon", go, "speech_bubble");
		var b = SceneKit.Add<SpeechBubbleScript>(go);
		b.SpeechBubbleWaypoint = at;
		b.TextLabel = SceneKit.Label("Text", go, text);
		b.EmptyTextLabel = SceneKit.Label("Empty", go);
		b.DelayPerCharacters = 0.03f;
		b.speed = 0.2f;
		return b;
	}

	static void Faded(GameObject go)
	{
		var r = SceneKit.Add<Renderer>(go);
		r.material = new Material();
		r.material.color = new Color(1, 1, 1, 0);
	}

	// Page 8's question: Fight or Avoid, each answer's panel fading in with its bubble.
	static void Question()
	{
		var question = SceneKit.Go("Question", pageObjects[8], 0, -2, -0.1f);
		var ask = SceneKit.Go("Question Panel", question);
		SceneKit.Label("Label", ask, "What should Nate do?");
		var fightButton = SceneKit.Button("FightButton", ask, tutorialGo, "Page8_Fight");
		fightButton.transform.localPosition = new Vector3(-2, -1, 0);
		SceneKit.Label("Label", fightButton, "Fight!");
		var avoidButton = SceneKit.Button("AvoidButton", ask, tutorialGo, "Page8_Avoid");
		avoidButton.transform.localPosition = new Vector3(2, -1, 0);
		SceneKit.Label("Label", avoidButton, "Avoid");
		var fight = SceneKit.Go("Fight Panel", question, -3, -3, 0);
		Faded(fight);
		var avoid = SceneKit.Go("Avoid Panel", question, 3, -3, 0);
		Faded(avoid);
		fightBubble = Bubble(fight, 0, 1, "Bring it on, slime!", null).gameObject;
		avoidBubble = Bubble(avoid, 0, 1, "Let's sneak past it...", null).gameObject;
	}

	// Each group plays through its own source and crossfades through a second one.
	public static void Sounds()
	{
		var root = SceneKit.Go("SoundManager");
		var sm = SceneKit.Add<SoundManager>(root);
		sm.managers = new List<SoundClipManager>();
		sm.Clips = new List<AudioClip>();
		foreach (var n in new[] { "7. What's in here", "4. Stuff gets serious (battle theme 2)", "choice_wrong", "selectskills", "selectitems", "selectattack" })
			sm.Clips.Add(SceneKit.Sound(n));
		foreach (var group in new[] { "UI", "MUSIC", "SPELL", "HIT", "RUNNING" })
		{
			var go = SceneKit.Go(group, root);
			SceneKit.Add<AudioSource>(go);
			var fade = SceneKit.Add<AudioSource>(go);
			SceneKit.Add<SoundClipManager>(go).fadeSource = fade;
		}
	}

	public static void Link()
	{
		indexButton.GetComponent<IndexButton>().Menu = SceneKit.Get("Menu");
		handlerGo.GetComponent<ComicInputHandler>().Adventure01Camera = SceneKit.Get("Adventure01_Cave_Mid/Camera");
		SceneKit.Add<TapCircleCreator>(tutorialCircles).circlePrefab = SceneFights.TapCircle;

		var tutorial = SceneKit.Add<TutorialScript>(tutorialGo);
		tutorial.FightBubble = fightBubble;
		tutorial.AvoidBubble = avoidBubble;
		tutorial.FinPanel = SceneKit.Get("Page_13/FinPanel");
		tutorial.FinText = finText;
		tutorial.ComicStarsStrength = tutorialStats[0][0];
		tutorial.ComicStarsSpeed = tutorialStats[0][1];
		tutorial.ComicStarsIntelligence = tutorialStats[0][2];
		tutorial.HitpointsLabel = hitpoints[0];
		tutorial.ComicStarsStrengthTlob = tutorialStats[1][0];
		tutorial.ComicStarsSpeedTlob = tutorialStats[1][1];
		tutorial.ComicStarsIntelligenceTlob = tutorialStats[1][2];
		tutorial.HitpointsLabelTlob = hitpoints[1];
	}
}
