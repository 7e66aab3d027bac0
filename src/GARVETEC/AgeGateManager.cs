using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// The age the player gave at the age gate, stored in PlayerPrefs; 0 until asked.
	/// </summary>
	public class AgeGateManager
	{
		public const string USER_AGE_KEY = "AgeGateManager.UserAge";
		private const int MINIMUM_AGE = 13;

		public static bool IsOldEnough
		{
			get { return new AgeGateManager().GetUsersAge() >= MINIMUM_AGE; }
		}

		public int GetUsersAge()
		{
			return PlayerPrefs.GetInt(USER_AGE_KEY);
		}
	}
}
