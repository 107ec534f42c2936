/*
 * Runs the game from a script on standard input: it fixes the random seed, starts the survey
 * server for FeedbackHandler, builds and loads the scene, then turns each line into key, mouse,
 * message or inspection actions that advance Player frame by frame. Text after '#' and blank lines
 * are skipped, and a failing command is printed while later lines still run. At end of input
 * Player settles and the exception count is printed.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Plays Unity's part: loads the scene, runs the frames and feeds the commands read from standard input.
static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	static int Main()
	{
		// A fixed seed makes Random-driven outcomes repeat from run to run.
		UnityEngine.Random.InitState(1);
		FeedbackHandler.Address = SurveyServer.Start();
		Player.SceneBuilder = Scene.Build;
		Player.LoadScene();
		Player.Print("scene loaded");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			line = line.Trim();
			if (line.Length == 0) continue;
			try { Command(line); }
			catch (Exception e) { Player.Print("cannot " + line + ": " + e.Message); }
		}
		Player.Settle();
		Player.Print("end, " + Player.ErrorCount + " exceptions");
		return 0;
	}

	static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest is everything after the command word with its inner spaces kept, so object paths
		// with spaces reach Find whole.
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			// Seconds become whole frames: at a frame time of 0.02, "wait 0.5" runs 25 Steps, and
			// a wait under half a frame runs none.
			case "wait": Frames(Mathf.RoundToInt(float.Parse(words[1], Inv) / Player.FrameTime)); break;
			case "key": Press(Key(words[1])); break;
			case "hold": Player.KeyDown(Key(words[1])); break;
			case "release": Player.KeyUp(Key(words[1])); break;
			case "click":
				if (!UICamera.Click(Find(rest))) Player.Print("click refused: " + rest + " is inactive or has no enabled collider");
				break;
			case "send":
				// Takes the longest run of words after "send" that names an object, leaving at
				// least the message word. For "send Door A Open 3", where "Door A" exists and
				// "Door A Open" does not, n is 2, the message is Open and the argument is the int
				// 3. With no message word, Range or Last throws and Main reports it.
				int n = Enumerable.Range(1, words.Length - 2).Last(i => i == 1 || Player.Lookup(string.Join(" ", words.Skip(1).Take(i))) != null);
				Find(string.Join(" ", words.Skip(1).Take(n))).SendMessage(words[n + 1], words.Length > n + 2 ? Arg(string.Join(" ", words.Skip(n + 2))) : null);
				break;
			case "point":
				// The last word is a camera only when it names an object with a Camera and the
				// whole rest names no object; otherwise Point uses the object tagged ComicCam.
				bool cam = words.Length > 2 && Player.Lookup(words[words.Length - 1])?.GetComponent<Camera>() != null && Player.Lookup(rest) == null;
				Point(cam ? string.Join(" ", words.Skip(1).SkipLast(1)) : rest, cam ? words[words.Length - 1] : null);
				break;
			case "tap": Press(KeyCode.Mouse0); break;
			case "drag": Drag(float.Parse(words[1], Inv), float.Parse(words[2], Inv)); break;
			case "scroll": Player.SetAxis("Mouse ScrollWheel", float.Parse(words[1], Inv)); Frames(1); break;
			case "gui": GUILayout.Press(rest); Frames(1); break;
			case "type":
				// The path is the single word words[1]; the text is set at once, with no frames
				// run.
				Find(words[1]).GetComponent<UILabel>().text = string.Join(" ", words.Skip(2));
				break;
			case "show": Show(Find(rest), 0); break;
			default: Player.Print("unknown command " + words[0]); break;
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Player.Step();
	}

	// Down one frame, up the next.
	static void Press(KeyCode key)
	{
		Player.KeyDown(key);
		Frames(1);
		Player.KeyUp(key);
		Frames(1);
	}

	static KeyCode Key(string name)
	{
		// Case is ignored; an unknown name throws and Main reports it.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static GameObject Find(string path)
	{
		var go = Player.Lookup(path);
		if (go == null) throw new ArgumentException("no object " + path);
		return go;
	}

	static object Arg(string s)
	{
		// Integers win over floats and parsing is invariant: "3" gives int 3, "3.5" a float, and
		// "3,5" stays a string.
		if (int.TryParse(s, NumberStyles.Integer, Inv, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, Inv, out float f)) return f;
		return s;
	}

	static void Point(string path, string cameraPath)
	{
		var cam = cameraPath != null ? Find(cameraPath).GetComponent<Camera>() : GameObject.FindGameObjectWithTag("ComicCam").GetComponent<Camera>();
		var target = Find(path);
		var box = target.GetComponent<BoxCollider>();
		// Aims at the BoxCollider's centre in world space when there is one, else at the object's
		// origin; the screen depth is dropped.
		var at = box != null ? target.transform.TransformPoint(box.center) : target.transform.position;
		var screen = cam.WorldToScreenPoint(at);
		Player.MoveMouse(new Vector3(screen.x, screen.y, 0));
		Player.Print("mouse at " + screen.x.ToString("0", Inv) + "," + screen.y.ToString("0", Inv));
	}

	static void Drag(float dx, float dy)
	{
		// Presses at the current mouse position, moves to the offset in ten equal steps of one
		// frame each, then releases: "drag 100 0" moves 10 pixels a frame over twelve frames in
		// all.
		var start = Input.mousePosition;
		Player.KeyDown(KeyCode.Mouse0);
		Frames(1);
		const int steps = 10;
		for (int i = 1; i <= steps; i++)
		{
			Player.MoveMouse(start + new Vector3(dx * i / steps, dy * i / steps, 0));
			Frames(1);
		}
		Player.KeyUp(KeyCode.Mouse0);
		Frames(1);
	}

	static void Show(GameObject go, int depth)
	{
		string pad = new string(' ', depth * 2);
		Player.Print(pad + go.name + (go.activeInHierarchy ? "" : " (inactive)"));
		foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			// Members that Value turns into null, such as methods, events and indexers, are left
			// out.
			var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => Shown(m.DeclaringType))
				.Select(m => Value(c, m)).Where(v => v != null);
			Player.Print(pad + "  [" + c.GetType().Name + "] " + string.Join(", ", values));
		}
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}

	static bool Shown(Type t)
	{
		return t != typeof(UnityEngine.Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object);
	}

	static string Value(Component c, MemberInfo m)
	{
		object v;
		try
		{
			if (m is FieldInfo f) v = f.GetValue(c);
			else if (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0) v = p.GetValue(c);
			else return null;
		}
		catch { return null; }
		string text;
		// Unity objects print their name, or "null" once their bool test fails; strings are
		// quoted, numbers invariant, and collections list their items space-separated in brackets.
		if (v == null) text = "null";
		else if (v is UnityEngine.Object o) text = o ? o.name : "null";
		else if (v is string s) text = "\"" + s + "\"";
		else if (v is IFormattable fm) text = fm.ToString(null, Inv);
		else if (v is ICollection col) text = "[" + string.Join(" ", col.Cast<object>().Select(x => x is UnityEngine.Object xo ? (xo ? xo.name : "null") : Convert.ToString(x, Inv))) + "]";
		else text = v.ToString();
		return m.Name + "=" + text;
	}
}
