/*
 * Each frame places this object's world position and rotation between two other transforms, at the
 * fraction given by Time; nothing moves until both transforms are assigned.
 */
using UnityEngine;

namespace GARVETEC
{
	public class TransformLerpConstraint : MonoBehaviour
	{
		#region Variables
		private Transform 						m_transformA;
		private Transform 						m_transformB;
		private float 							m_time;
		#endregion
		
		#region Properties
		public Transform TransformA
		{
			get { return m_transformA; }
			set { m_transformA = value; }
		}

		public Transform TransformB
		{
			get { return m_transformB; }
			set { m_transformB = value; }
		}

		/// <summary>
		/// Inside this class the name Time means this property, not UnityEngine.Time, so frame
		/// timing here needs the full name.
		/// </summary>
		public float Time
		{
			get { return m_time; }
			set { m_time = value; }
		}
		#endregion
		
		#region MonoBehaviour
		void Start()
		{

		}

		void Update()
		{
			if( TransformA == null || TransformB == null )
				return;

			// Both Lerps clamp Time to 0..1: 0 puts the object on TransformA, 1 on TransformB,
			// 0.25 a quarter of the way.
			Vector3 pos = Vector3.Lerp( TransformA.position, TransformB.position, Time );
			Quaternion rot = Quaternion.Lerp( TransformA.rotation, TransformB.rotation, Time );

			transform.position = pos;
			transform.rotation = rot;
		}
		#endregion
	}
}
