// Stand-in for the iTween plug-in: one component per tween, moving or scaling its object over time with an ease, then reporting.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCirc, easeInOutSine, easeOutBack, easeOutElastic, easeOutExpo }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Scale }

	Kind kind;
	Vector3 from, to;
	float time, t;
	int dir = 1;
	EaseType ease;
	LoopType loop;
	string oncomplete;
	object oncompleteparams;
	GameObject oncompletetarget;

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, false);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, false);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Hashtable args = new Hashtable();
		args["x"] = position.x;
		args["y"] = position.y;
		args["z"] = position.z;
		args["time"] = time;
		MoveTo(target, args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, true);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	/// <summary>
	/// Only x, y, z, time, easetype, looptype and the three oncomplete keys are read, and other
	/// keys such as delay, which iTween honours, are ignored. An ease or loop type given by name as
	/// a string throws here on the cast, where iTween accepts the name.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind, bool by)
	{
		Vector3 from = kind == Kind.Scale ? target.transform.localScale : target.transform.position;
		Vector3 to = by ? from + new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f))
			: new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = Get(args, "time", 1f);
		tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo; // iTween's default ease
		tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteparams = args["oncompleteparams"];
		tween.oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		t += dir * Time.deltaTime / time;
		// The tolerance keeps float steps from running a frame past the end.
		bool ended = dir > 0 ? t >= 0.9999f : t <= 0.0001f;
		if (ended)
			t = dir > 0 ? 1f : 0f;
		Apply(Ease(ease, t));
		if (!ended)
			return;
		if (loop == LoopType.pingPong) {
			dir = -dir;
			return;
		}
		enabled = false;
		Destroy(this);
		if (oncomplete != null && oncompletetarget != null)
			oncompletetarget.SendMessage(oncomplete, oncompleteparams, SendMessageOptions.DontRequireReceiver);
	}

	void Apply(float e)
	{
		Vector3 v = from + (to - from) * e;
		if (kind == Kind.Scale)
			transform.localScale = v;
		else
			transform.position = v;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type) {
		case EaseType.easeInCirc:
			return 1f - MathF.Sqrt(1f - t * t);
		case EaseType.easeInOutSine:
			return (1f - MathF.Cos(MathF.PI * t)) / 2f;
		case EaseType.easeOutBack:
			const float s = 1.70158f;
			return 1f + (s + 1f) * MathF.Pow(t - 1f, 3f) + s * MathF.Pow(t - 1f, 2f);
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f)
				return t;
			return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
		default:
			return t;
		}
	}
}
