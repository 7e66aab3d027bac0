using System.Collections.Generic;
using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// Keeps the pooled objects in play, and puts them all back at the end of a run.
	/// </summary>
	public class PoolManager
	{
		private static PoolManager s_instance;
		public static PoolManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new PoolManager();
				}
				return s_instance;
			}
		}

		private List<GameObject> m_objectsInPlay = new List<GameObject>();

		public void ReturnAllObjectsToPools()
		{
			foreach (GameObject pooled in m_objectsInPlay)
			{
				pooled.SetActive(false);
			}
			m_objectsInPlay.Clear();
		}
	}
}
