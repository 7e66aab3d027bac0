/*
 * Keeps this object at a target transform's position plus a fixed offset, moved in LateUpdate so
 * it reads the target after that frame's Update movement.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	private Transform m_cachedTransform;
	
	
	[SerializeField]
	private Transform m_transform;
	
	[SerializeField]
	private Vector3 m_offset;
	
	private void Awake()
	{
		m_cachedTransform = GetComponent<Transform>();
	}
		
	public void SetTransform(Transform transform)
	{
		m_transform = transform;
	}
	
	public void SetOffset(Vector3 offset)
	{
		m_offset = offset;
	}
	
	private void LateUpdate()
	{
		if (m_transform != null)
		{
			var position = m_transform.position + m_offset;
			m_cachedTransform.position = position;
		}
	}
	
}
