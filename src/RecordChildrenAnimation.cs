/*
 * Records the local position and rotation of this object's direct children into AnimationCurves
 * while recording is on, then writes them into a serialized AnimationClip. Awake builds one
 * TransformAnimation per child, StartRecording clears the clip and starts fresh curves, Update
 * samples every child each frame, and StopRecording sets the collected curves on the clip. Only
 * children present at Awake are recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordChildrenAnimation : MonoBehaviour
{
	/// <summary>
	/// Holds one child's seven curves, three for position and four for the rotation quaternion's
	/// components, keyed by seconds since recording began.
	/// </summary>
	public class TransformAnimation
	{
		public Transform 					t;
		public AnimationClip 				clip;

		public AnimationCurve x = new AnimationCurve();
		public AnimationCurve y = new AnimationCurve();
		public AnimationCurve z = new AnimationCurve();
		
		public AnimationCurve rotX = new AnimationCurve();
		public AnimationCurve rotY = new AnimationCurve();
		public AnimationCurve rotZ = new AnimationCurve();
		public AnimationCurve rotW = new AnimationCurve();
		
		public void Sample( float time )
		{
			x.AddKey( time, t.localPosition.x );
			y.AddKey( time, t.localPosition.y );
			z.AddKey( time, t.localPosition.z );
			
			rotX.AddKey( time, t.localRotation.x );
			rotY.AddKey( time, t.localRotation.y );
			rotZ.AddKey( time, t.localRotation.z );
			rotW.AddKey( time, t.localRotation.w );
		}

		public void Save()
		{
			Debug.Log( "Save" );
			// The curve path is the child's name, which matches a direct child of the object the
			// clip is played on.
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localPosition.x", x );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localPosition.y", y );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localPosition.z", z );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localRotation.x", rotX );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localRotation.y", rotY );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localRotation.z", rotZ );
			clip.SetCurve( t.gameObject.name, typeof(Transform), "localRotation.w", rotW );
		}
	}

	[SerializeField]
	private AnimationClip 					m_animationClip;
	
	private List<TransformAnimation> 		m_children;

	private float 							m_elapsedTime;

	private bool 							m_recording;
	public bool Recording
	{
		get { return m_recording; }
	}
					
	void Awake()
	{
		Animator anim = GetComponent<Animator>();
		if( anim != null )
		{
			// With the Animator off, it does not move the children while they are recorded.
			anim.enabled = false;
		}

		m_children = new List<TransformAnimation>();
		int childCount = transform.childCount;
		
		for( int i=0; i<childCount; i++ )
		{
			TransformAnimation a = new TransformAnimation();
			a.t = transform.GetChild(i);
			a.clip = m_animationClip;
			
			m_children.Add( a );
		}
	}
	
	void Update ()
	{
		if( !m_recording )
		{
			return;
		}

		int childCount = m_children.Count;
		for( int i=0; i<childCount; i++ )
		{
			// Sampling before adding deltaTime puts the first key at time 0.
			m_children[i].Sample( m_elapsedTime );
		}
		
		m_elapsedTime += Time.deltaTime;
	}
	
	void OnDisable()
	{
	}
	
	public void ClearCurves()
	{
		m_animationClip.ClearCurves();
	}

	public void StartRecording()
	{
		m_elapsedTime = 0.0f;
		ClearCurves();
		for( int i=0; i<m_children.Count; i++ )
		{
			// New objects drop the keys of any earlier recording while keeping the same child and
			// clip.
			m_children[i] = new TransformAnimation { t = m_children[i].t, clip = m_animationClip };
		}
		m_recording = true;
	}
	
	public void StopRecording()
	{
		m_recording = false;

		int childCount = m_children.Count;
		for( int i=0; i<childCount; i++ )
		{
			// Nothing reaches the clip until this point; sampling only fills the in-memory curves.
			m_children[i].Save();
		}
	}
}
