/*
 * Helpers that create objects, colliders, animations, sounds, labels, sprites and buttons for the
 * scene builders, each returning what it made so calls can be chained; Get and Prefab go through
 * Player.
 */
using UnityEngine;

// Helpers with which the scene files build objects, as the editor's inspector made them.
static class SceneKit
{
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to the parent, or world
		// coordinates without one.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Get(string nameOrPath)
	{
		var go = Player.Lookup(nameOrPath);
		// Throws rather than returning null, so callers never receive a missing object.
		if (go == null) throw new System.ArgumentException("no object " + nameOrPath + " in the scene");
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static BoxCollider Box(GameObject go, float w = 1, float h = 1, float d = 1)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		return box;
	}

	public static Animation Clips(GameObject go, float length, params string[] names)
	{
		// An existing Animation is reused, so repeated calls add clips to one component, each
		// call's clips at its given length.
		var anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (var n in names) anim.AddClip(n, length);
		return anim;
	}

	public static AudioClip Sound(string name)
	{
		return new AudioClip(name);
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		var sprite = Go(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static GameObject Button(string name, GameObject parent, GameObject target, string function)
	{
		var go = Go(name, parent);
		// A default 1 by 1 by 1 box makes the button clickable; UIButtonMessage then sends
		// function to target.
		Box(go);
		var msg = go.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = function;
		return go;
	}

	public static GameObject Prefab(string name)
	{
		return Player.Prefab(name);
	}

	public static Camera Cam(string name, GameObject parent, float x, float y, float z)
	{
		return Go(name, parent, x, y, z).AddComponent<Camera>();
	}
}
