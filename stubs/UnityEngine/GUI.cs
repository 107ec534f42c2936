// Stand-in for UnityEngine's GUILayout: records what each frame's OnGUI draws, and lets the host press a button by its text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUILayout
	{
		// What the last OnGUI pass drew, one entry per call: "BeginArea x y w h", "Box text", "Button text", "EndArea".
		public static readonly List<string> Drawn = new List<string>();
		static string pressed;

		// Host API: the button with this text returns true in the next frame's OnGUI.
		public static void Press(string text)
		{
			pressed = text;
		}

		// A frame's drawing starts afresh; a press not taken by the end of that frame's OnGUI is dropped.
		static GUILayout()
		{
			Player.BeginGUI += () => Drawn.Clear();
			Player.EndGUI += () => pressed = null;
		}

		public static void BeginArea(Rect screenRect)
		{
			Drawn.Add(FormattableString.Invariant($"BeginArea {screenRect.x} {screenRect.y} {screenRect.width} {screenRect.height}"));
		}

		public static void EndArea()
		{
			Drawn.Add("EndArea");
		}

		public static void Box(string text)
		{
			Drawn.Add("Box " + text);
		}

		// Only the first button drawn with the pressed text takes the press.
		public static bool Button(string text)
		{
			Drawn.Add("Button " + text);
			if (pressed != text)
				return false;
			pressed = null;
			return true;
		}
	}
}
