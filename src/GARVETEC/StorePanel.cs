using UnityEngine;

namespace GARVETEC
{
	public class StorePanel : MonoBehaviour
	{
		/// <summary>
		/// The screen the store was opened from.
		/// </summary>
		public static string LastScreen;
	}
}
