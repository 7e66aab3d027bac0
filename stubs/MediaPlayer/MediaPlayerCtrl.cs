// Stand-in for the MediaPlayerCtrl video player plugin. It decodes nothing: a played video shows
// its first frame on the next frame and ends on the one after.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_ERROR
	{
		MEDIA_ERROR_UNKNOWN,
		MEDIA_ERROR_IO
	}

	public delegate void VideoFirstFrameReady();
	public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);
	public delegate void VideoEnd();

	public VideoFirstFrameReady OnVideoFirstFrameReady;
	public VideoError OnVideoError;
	public VideoEnd OnEnd;
	public bool m_bAutoPlay = true;

	private string m_fileName;
	private int m_framesPlayed = -1;

	public void Load(string fileName)
	{
		m_fileName = fileName;
		m_framesPlayed = -1;
	}

	public void Play()
	{
		if (m_fileName == null)
		{
			if (OnVideoError != null)
			{
				OnVideoError(MEDIAPLAYER_ERROR.MEDIA_ERROR_IO, MEDIAPLAYER_ERROR.MEDIA_ERROR_UNKNOWN);
			}
			return;
		}
		m_framesPlayed = 0;
	}

	public void Stop()
	{
		m_framesPlayed = -1;
	}

	public void SetVolume(float volume)
	{
	}

	private void Update()
	{
		if (m_framesPlayed < 0)
		{
			return;
		}
		m_framesPlayed++;
		if (m_framesPlayed == 1 && OnVideoFirstFrameReady != null)
		{
			OnVideoFirstFrameReady();
		}
		else if (m_framesPlayed == 2)
		{
			m_framesPlayed = -1;
			if (OnEnd != null)
			{
				OnEnd();
			}
		}
	}
}
