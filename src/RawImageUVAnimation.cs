/*
 * Plays a flipbook from a grid of frames in one texture by moving a RawImage's uvRect one cell at
 * a time. Restart resets to the first cell, and Update advances one cell each time the per-frame
 * timer runs out, wrapping after m_maxFrames frames. OnEnterFrame receives the 1-based number of
 * each cell shown, and OnLoopComplete fires on each wrap before frame 1 is shown again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class RawImageUVAnimation : MonoBehaviour
{
	public delegate void RawImageUVAnimationHandler( RawImageUVAnimation uvAnimation );
	public event RawImageUVAnimationHandler OnLoopComplete;

	public System.Action<int> OnEnterFrame;

	[SerializeField]
	private RawImage 						m_rawImage = null;

	[SerializeField]
	private int 							m_horizontalSubdivisions = 1;
	[SerializeField]
	private int 							m_verticalSubdivisions = 1;
	[SerializeField]
	private int 							m_maxFrames = -1;
	[SerializeField]
	private float 							m_secondsPerFrame = 0.2f;

	private float 							m_timeUntilNextFrame;
	private int 							m_horizontalIndex = 0;
	private int 							m_verticalIndex = 0;

	private int 							m_frameNumber = 1;

	public float SecondsPerFrame {
		set {
			m_secondsPerFrame = value;
		}
	}

	/// <summary>
	/// Run by the editor when the component is added or reset, filling in the RawImage reference.
	/// </summary>
	private void Reset()
	{
		m_rawImage = GetComponent<RawImage>();
	}

	void Awake()
	{
		Restart();
	}

	public void Restart()
	{
		if( m_maxFrames == -1 )
		{
			// Subdivisions 1 and 2 give 2 x 3 = 6 frames; since the field is overwritten, later
			// changes to the subdivisions leave the frame count as is.
			m_maxFrames = (m_horizontalSubdivisions + 1) * (m_verticalSubdivisions + 1);
		}

		m_timeUntilNextFrame = m_secondsPerFrame;
		m_verticalIndex = 0;
		m_horizontalIndex = 0;
		m_frameNumber = 1;

		UpdateUVs();

		if( OnEnterFrame != null )
		{
			OnEnterFrame(m_frameNumber);
		}
	}

	void Update()
	{
		m_timeUntilNextFrame -= Time.deltaTime;
		if( m_timeUntilNextFrame <= 0 )
		{
			// The column index moves first, so frames run left to right across a row, then on to
			// the next row down.
			m_verticalIndex++;
			m_frameNumber++;

			if( m_verticalIndex > m_verticalSubdivisions )
			{
				m_verticalIndex = 0;
				m_horizontalIndex ++;
				if( m_horizontalIndex > m_horizontalSubdivisions )
				{
					m_horizontalIndex = 0;
				}
			}

			if( m_frameNumber > m_maxFrames )
			{
				m_horizontalIndex = 0;
				m_verticalIndex = 0;
				m_frameNumber = 1;
				if( OnLoopComplete != null )
				{
					OnLoopComplete(this);
				}
			}

			UpdateUVs();
			if( OnEnterFrame != null )
			{
				OnEnterFrame( m_frameNumber );
			}

			// The timer resets to a full period and any overshoot is dropped, so at most one frame
			// advances per Update; a new SecondsPerFrame takes effect from here.
			m_timeUntilNextFrame = m_secondsPerFrame;
		}
	}

	void UpdateUVs()
	{
		float height = 1.0f / (m_horizontalSubdivisions + 1.0f);
		float width = 1.0f / (m_verticalSubdivisions + 1.0f);
		
		// Row 0 sits at the top because UV y grows upward: with 2 rows and 3 columns, frame 4 (row
		// 1, column 0) gets x 0, y 0 and size 1/3 by 1/2.
		float y = height * (m_horizontalSubdivisions - m_horizontalIndex);
		float x = width * m_verticalIndex;
		
		Rect uvRect = new Rect( x, y, width, height );
		m_rawImage.uvRect = uvRect;
	}
}
