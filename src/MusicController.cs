using UnityEngine;

/// <summary>
/// Plays the sound effects on a few AudioSource channels of its own. sfxclips is indexed by
/// (int)sfxtype.
/// </summary>
public class MusicController : Singleton<MusicController>
{
	public enum sfxtype { fire, smallv, mediumv, largev, spacecollect, carhit, camera, upswipe, sideswipe, thud, tunnel, timeminus, timeadd, rimshot, skimshot, headbanger }

	public AudioClip[] sfxclips;
	public int numchannels = 8;

	private AudioSource[] channels;
	private sfxtype[] channeltype;

	void Awake()
	{
		channels = new AudioSource[numchannels];
		channeltype = new sfxtype[numchannels];
		for (int i = 0; i < numchannels; i++)
		{
			channels[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Returns the channel the effect plays on, or -1 when every channel is busy. With restart
	/// false, an effect already playing keeps playing and its channel is returned.
	/// </summary>
	public int playSFX(sfxtype type, bool restart = true)
	{
		int freechannel = -1;
		for (int i = 0; i < channels.Length; i++)
		{
			if (channels[i].isPlaying && channeltype[i] == type)
			{
				if (restart)
				{
					channels[i].Stop();
					channels[i].Play();
				}
				return i;
			}
			if (freechannel == -1 && !channels[i].isPlaying)
			{
				freechannel = i;
			}
		}
		if (freechannel != -1)
		{
			AudioSource src = channels[freechannel];
			channeltype[freechannel] = type;
			src.clip = (sfxclips != null && (int)type < sfxclips.Length) ? sfxclips[(int)type] : null;
			src.volume = 1f;
			src.panStereo = 0f;
			src.Play();
		}
		return freechannel;
	}

	/// <summary>
	/// Plays the channel's clip again if it has stopped.
	/// </summary>
	public void playClip(int channel)
	{
		if (!channels[channel].isPlaying)
		{
			channels[channel].Play();
		}
	}

	public void setVolume(int channel, float volume)
	{
		channels[channel].volume = Mathf.Clamp(volume, 0f, 1f);
	}

	public void setPan(int channel, float pan)
	{
		channels[channel].panStereo = Mathf.Clamp(pan, -1f, 1f);
	}
}
