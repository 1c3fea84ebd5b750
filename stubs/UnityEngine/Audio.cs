// Stand-in for the Unity engine (UnityEngine): AudioClip, AudioSource, AudioListener as plain state (nothing is heard). Written for this project's callers; no renderer, no sound output.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// A clip "plays" for its length in real time (forever when looping).
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[System.NonSerialized] float playingUntil = -1f, oneShotUntil = -1f;

		public bool isPlaying => Time.realtimeSinceStartup < playingUntil || Time.realtimeSinceStartup < oneShotUntil;
		public void Play() => playingUntil = clip == null ? -1f : loop ? float.PositiveInfinity : Time.realtimeSinceStartup + clip.length;
		public void Stop() => playingUntil = -1f;
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) oneShotUntil = System.Math.Max(oneShotUntil, Time.realtimeSinceStartup + clip.length);
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
