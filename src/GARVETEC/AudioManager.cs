using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// Plays the music track; a channel is muted when its PlayerPrefs setting says so.
	/// </summary>
	public class AudioManager
	{
		private const string MUTE_KEY_PREFIX = "AudioManager.Muted.";

		private static AudioManager s_instance;
		public static AudioManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new AudioManager();
				}
				return s_instance;
			}
		}

		public void PlayMusic(string track, float volume, bool loop, float fade)
		{
			Debug.Log("Music: " + track + (IsChannelMuted(AudioTrack.ChannelType.Music) ? " (muted)" : string.Empty));
		}

		public bool IsChannelMuted(AudioTrack.ChannelType channel)
		{
			return PlayerPrefs.GetInt(MUTE_KEY_PREFIX + channel) == 1;
		}
	}
}
