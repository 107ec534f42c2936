// Stand-in for UnityEngine's Animation, AnimationState, PlayMode, AnimationCurve and Keyframe: named clips of a given length whose states run in game time (no pose is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public class AnimationState
	{
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; internal set; }
		public int layer { get; set; }
		internal string name;
		internal bool playing;

		// An unknown clip's state is null, so a bool test tells whether the clip exists.
		public static implicit operator bool(AnimationState state)
		{
			return state != null;
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<AnimationState> queued = new List<AnimationState>();

		// Host API: the placeholder art's clips, a name and a length each.
		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { name = name, length = length };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				states.TryGetValue(name, out s);
				return s;
			}
		}

		// Playing keeps the state's time; the other states of its layer (or all, with StopAll) stop, queued ones included.
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in states.Values)
				if (o != s && o.playing && (mode == PlayMode.StopAll || o.layer == s.layer))
					Halt(o);
			queued.RemoveAll(q => mode == PlayMode.StopAll || q.layer == s.layer);
			s.playing = true;
			return true;
		}

		// No blending here: a cross-fade switches at once.
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Play(animation, mode);
		}

		// A queued clip starts from 0 once no clip is playing.
		public void PlayQueued(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				Debug.LogWarning("The animation state " + animation + " could not be queued because it couldn't be found!");
			else
				queued.Add(s);
		}

		public void CrossFadeQueued(string animation, float fadeLength = 0.3f)
		{
			PlayQueued(animation);
		}

		public bool IsPlaying(string animation)
		{
			AnimationState s = this[animation];
			return s != null && s.playing;
		}

		public void Rewind()
		{
			foreach (AnimationState s in states.Values)
				s.time = 0;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				Halt(s);
			queued.Clear();
		}

		static void Halt(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		internal override void EngineFrame()
		{
			if (!enabled)
				return;
			bool any = false;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing)
					continue;
				s.time += s.speed * Time.deltaTime;
				if ((s.speed > 0 && s.time > s.length) || (s.speed < 0 && s.time < 0))
					Halt(s);
				else
					any = true;
			}
			if (!any && queued.Count > 0)
			{
				AnimationState next = queued[0];
				queued.RemoveAt(0);
				next.time = 0;
				next.playing = true;
			}
		}

		internal override void AfterCopy()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states)
				copies[kv.Key] = kv.Value.Copy();
			states = copies;
			queued = queued.ConvertAll(q => copies[q.name]);
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Evaluate holds the end values outside the keys and is linear between them.
	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public int length
		{
			get { return keys.Length; }
		}

		public Keyframe this[int index]
		{
			get { return keys[index]; }
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}
}
