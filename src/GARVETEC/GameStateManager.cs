using System.Collections;
using System.Globalization;
using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// The player's settings and the app state, which Save writes to PlayerPrefs and Load reads
	/// back at start.
	/// </summary>
	public class GameStateManager
	{
		private const string SAVE_KEY = "GameState";

		private static GameStateManager s_instance;
		public static GameStateManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new GameStateManager();
				}
				return s_instance;
			}
		}

		private string m_localeString = "en-us";

		/// <summary>
		/// Lower case with a dash, as "en-us".
		/// </summary>
		public string LocaleString
		{
			get { return m_localeString; }
			set { m_localeString = value.ToLowerInvariant(); }
		}

		/// <summary>
		/// ReplayKit is iOS's recorder; this Android build has none.
		/// </summary>
		public bool IsReplayKitEnabled
		{
			get { return false; }
		}

		/// <summary>
		/// The locale as a culture name, as "zh-TW".
		/// </summary>
		public string GetDashedLocale()
		{
			string[] parts = m_localeString.Split('-');
			return parts.Length > 1 ? parts[0] + "-" + parts[1].ToUpperInvariant() : parts[0];
		}

		public CultureInfo GetRelevantCultureInfo()
		{
			return new CultureInfo(GetDashedLocale());
		}

		public void Save()
		{
			Hashtable state = new Hashtable();
			state[WatchAdTracker.HashTableKey] = WatchAdTracker.WriteToHashTable();
			PlayerPrefs.SetString(SAVE_KEY, state.toJson());
		}

		public void Load()
		{
			Hashtable state = PlayerPrefs.HasKey(SAVE_KEY) ? PlayerPrefs.GetString(SAVE_KEY).hashtableFromJson() : null;
			if (state != null && state.ContainsKey(WatchAdTracker.HashTableKey))
			{
				WatchAdTracker.ReadFromHashTable((Hashtable)state[WatchAdTracker.HashTableKey]);
			}
		}
	}
}
