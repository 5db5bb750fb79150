// A stand-in for the engine's audio, not the engine: nothing is heard. A source plays its clip for the
// clip's length in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, panStereo;
		bool playing;
		float end;

		public bool isPlaying => playing && Time.time < end;

		public void Play()
		{
			playing = clip != null;
			if (playing) end = Time.time + clip.length;
		}

		public void Stop() { playing = false; }
	}
}
