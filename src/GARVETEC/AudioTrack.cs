/*
 * Names the two audio channels; AudioManager's mute keys end in these names.
 */
namespace GARVETEC
{
	public class AudioTrack
	{
		public enum ChannelType
		{
			Music,
			SoundEffects
		}
	}
}
