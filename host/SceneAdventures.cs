// The adventures: seven rooms far from the comic, each seen through its own camera, which CameraLock crops
// into the page while the comic camera is at the room's waypoint, with the triggers TutorialScript handles.
using UnityEngine;

static class SceneAdventures
{
	static readonly string[] rooms = { "Adventure01_Cave_Mid", "Adventure01_Cave_Top", "Adventure01_Cave_Below", "Adventure01_Ext_First", "Adventure01_Ext_Second", "Adventure01_Ext_Third", "Adventure01_Ext_Boss" };
	static readonly string[] waypoints = { "Page12_AdventureMid", "Page12_AdventureTop", "Page12_AdventureBot", "Page12_Adventure_Computer_First", "Page12_Adventure_Computer_Second", "Page12_Adventure_Computer_Third", "Page12_Adventure_Computer_Boss" };
	static readonly CameraLock[] locks = new CameraLock[rooms.Length];

	public static void Build()
	{
		var mid = Room(0);
		Trigger(mid, "TopDoor", "Adventure01_MidToTopDoor", -4, 2.5f);
		Trigger(mid, "BotDoor", "Adventure01_MidToBotDoor", -4, -2.5f);
		TechDoor(Trigger(mid, "TechDoorway", "Door01", 3.5f, 0));
		Trigger(mid, "Keypad", "Door01_Keypad", 1.5f, 0.5f);
		Trigger(mid, "Crystals", "Adventure01_Crystals", 0, -3, true);

		var top = Room(1);
		Trigger(top, "MidDoor", "Adventure01_TopToMidDoor", -4, -2.5f);
		Trigger(top, "Slime Trigger", "Adventure01_Top_Blimes", 0, 0);
		Chest(top, "Chest", "Challenge01_Top_Chest", 3.5f, -2);

		var below = Room(2);
		Trigger(below, "MidDoor", "Adventure01_BotToMidDoor", -4, 2.5f);
		Trigger(below, "Lizard", "Adventure01_Bot_Lizard", 0, 0);
		Chest(below, "KeyChest", "Key01Chest", 3.5f, -1);
		Chest(below, "Chest", "Potion01Chest", -2, -3);

		var first = Room(3);
		TechDoor(Trigger(first, "Doorway", "Ext_First_Door", -4, 0));
		Trigger(first, "Slime Trigger", "Ext_First_Slimes", 0, -1);
		Trigger(first, "Ladder", "Ext_First_Ladder", 3.5f, 1);

		var second = Room(4);
		Trigger(second, "LadderDown", "Ext_Second_LadderDown", -4, -2);
		Trigger(second, "LadderUp", "Ext_Second_LadderUp", -4, 2.5f);
		Trigger(second, "Slime Trigger", "Ext_Second_Slimes", 0, -1);
		Chest(second, "TechChest", "Ext_Second_Chest", 3.5f, -2);
		Trigger(second, "Computer", "Ext_Computer", 2.5f, 2);

		var third = Room(5);
		Trigger(third, "LadderDown", "Ext_Third_LadderDown", -4, -2);
		Trigger(third, "LadderUp", "Ext_Third_LadderUp", 3.5f, 2.5f);
		Trigger(third, "Lizard Trigger", "Ext_Third_Lizards", 0, -1);

		var boss = Room(6);
		Trigger(boss, "Ladder", "Ext_Boss_Ladder", -4, -2);
		Trigger(boss, "Slime Trigger", "Ext_Boss_Slimes", 0, -0.5f);
		Opens<Openable>(Trigger(boss, "Doorway", "Ext_Boss_Door", 3.5f, 1));
	}

	// Each room's lock point: near the top left corner of the comic camera's view from the room's waypoint, one
	// unit in front of it. From another room's waypoint it lies off the view, so that room's rect falls out of
	// 0..1 and its ExplorationCamera stays idle: only the room being read takes taps and drags.
	public static void Link()
	{
		var comic = (Object.FindObjectOfType(typeof(ComicCamera)) as ComicCamera).camera;
		float h = (float)System.Math.Tan(comic.fieldOfView * System.Math.PI / 360), w = h * Screen.width / Screen.height;
		for (int i = 0; i < rooms.Length; i++)
		{
			var at = SceneKit.Get(waypoints[i]).transform.position + Vector3.up * 3.5f + comic.transform.rotation * new Vector3(-0.9f * w, 0.9f * h, 1);
			locks[i].TopLeftLock = SceneKit.Go("CameraLock_" + rooms[i].Replace("01_", "_"), null, at.x, at.y, at.z).transform;
		}
	}

	// A room far below and beside everything else, its camera at the room's origin looking along +z at the
	// triggers, ten units away; rooms lie 200 apart so no ray reaches another room.
	static GameObject Room(int i)
	{
		var room = SceneKit.Go(rooms[i], null, 1000 + 200 * i, -1000, 0);
		var cam = SceneKit.Cam("Camera", room, 0, 0, 0);
		var explore = SceneKit.Add<ExplorationCamera>(cam.gameObject);
		explore.PanSpeed = 1;
		explore.LimitX = 3;
		explore.LimitY = 2;
		locks[i] = SceneKit.Add<CameraLock>(cam.gameObject);
		SceneKit.Add<Adventure>(room).Camera = cam;
		return room;
	}

	static GameObject Trigger(GameObject room, string name, string triggerName, float x, float y, bool oneTimeUse = false)
	{
		var go = SceneKit.Go(name, room, x, y, 10);
		SceneKit.Box(go, 1.2f, 1.2f, 1);
		var tb = SceneKit.Add<TriggerBase>(go);
		tb.TriggerName = triggerName;
		tb.OneTimeUse = oneTimeUse;
		return go;
	}

	// A chest hands out its item once.
	static void Chest(GameObject room, string name, string triggerName, float x, float y)
	{
		Opens<Openable>(Trigger(room, name, triggerName, x, y, true));
	}

	static T Opens<T>(GameObject go) where T : Component
	{
		var anim = SceneKit.Clips(go, 1, "Open");
		var open = SceneKit.Add<T>(go);
		if (open is Openable o) { o.AnimationToPlay = "Open"; o.PlayAnimationOn = anim; }
		if (open is TechDoorOpenable t) { t.AnimationToPlay = "Open"; t.PlayAnimationOn = anim; }
		return open;
	}

	// A tech door shows a red light until it is opened, then a green one.
	static void TechDoor(GameObject go)
	{
		var door = Opens<TechDoorOpenable>(go);
		door.RedLight = SceneKit.Go("RedLight", go, 0, 0.8f, -0.6f);
		door.GreenLight = SceneKit.Go("GreenLight", go, 0, 0.8f, -0.6f);
		door.GreenLight.SetActive(false);
	}
}
