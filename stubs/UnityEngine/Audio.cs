// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener: playing prints what would be heard instead of making sound.
using System.Globalization;

namespace UnityEngine
{
	// The host makes clips with new AudioClip(name); a clip has a name only.
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		// With no clip nothing is heard, so nothing is printed.
		public void Play()
		{
			if (clip == null)
				return;
			isPlaying = true;
			Player.Print("sound " + gameObject.name + ": " + clip.name + " " + (volume * AudioListener.volume).ToString("0.##", CultureInfo.InvariantCulture));
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}
}
