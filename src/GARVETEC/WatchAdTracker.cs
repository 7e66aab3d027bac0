/*
 * Tracks when rewarded ads were watched, and HasAvailableAds allows another while fewer than nine
 * fall within the last 18 hours. Watch times live in one static string of comma-separated DateTime
 * texts, which GameStateManager persists through WriteToHashTable and restores through
 * ReadFromHashTable. Every read goes through GetWatchTimesFromString, which drops entries 18 or
 * more hours old, and every write rebuilds the string from that filtered list, so expired times
 * fall out on the next save. OnWatchTimesUpdated fires after each save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GARVETEC
{
	public class WatchAdTracker
	{
		#region Variables
		private const int 						NUM_REWARDS_PER_DAY = 9;
		/// <summary>
		/// Also the age at which a stored watch time is dropped on read.
		/// </summary>
		private const int 						HOURS_TIL_TIME_EXPIRES = 18;	//Hours after watching ad to wait before allowing to watch again.

		private static string 					s_watchTimes = string.Empty;
		#endregion

		#region AppState key
		public static string HashTableKey
		{
			get { return "WatchAdTrackerKey"; }
		}
		#endregion

		#region Events
		public static Action 					OnWatchTimesUpdated;
		#endregion

		#region Public Methods
		public static void SetWatchTimeNow()
		{
			SetWatchTime( DateTime.Now );
		}

		public static void SetWatchTime( DateTime date )
		{
			List<DateTime> currentWatchTimes = GetWatchTimesFromString();

			currentWatchTimes.Add( date );

			SetWatchTimes( currentWatchTimes );
		}

		private static void SetWatchTimes( List<DateTime> dates )
		{
			string joinedString = string.Empty;
			for(int i = 0; i < dates.Count; i ++)
			{
				// DateTime.ToString here and TryParse on read both use the current culture, so the
				// text round-trips only under the same culture settings.
				joinedString += dates[i].ToString();
				if(i != dates.Count - 1)
					joinedString += ",";
			}

			s_watchTimes = joinedString;
			GameStateManager.Instance.Save();

			if( OnWatchTimesUpdated != null )
				OnWatchTimesUpdated();
		}

		public static string GetTimeStringUntilNextAvailableAd()
		{
			TimeSpan tspan = GetTimeUntilNextAvailableAd();
			// The span is under 18 hours, so Hours needs no days part; a last watch at 17:00 read
			// at 20:30 gives 14:30:00.
			return string.Format("{0:00}:{1:00}:{2:00}", tspan.Hours, tspan.Minutes, tspan.Seconds);
		}

		public static TimeSpan GetTimeUntilNextAvailableAd()
		{
			List<DateTime> currentWatchTimes = GetWatchTimesFromString();
			int currentWatchCount = currentWatchTimes.Count;
			// With no recent watches there is nothing to wait for.
			if( currentWatchCount == 0 )
				return TimeSpan.Zero;

			// Find the most recent watch time. THAT ONE EXPIRES LAST!
			DateTime mostRecentWatchTime = DateTime.MinValue;
			for( int i=0; i<currentWatchCount; i++ )
			{
				DateTime watchTime = currentWatchTimes[i];
				// i == 0 seeds the maximum with the first entry.
				if( i == 0 || watchTime.CompareTo( mostRecentWatchTime ) > 0 )
				{
					mostRecentWatchTime = watchTime;
				}
			}
			
			// Up here the most recent watch time is set
			// Next we need to add HOURS_TIL_TIME_EXPIRES to the most recent watch time

			mostRecentWatchTime = mostRecentWatchTime.AddHours( HOURS_TIL_TIME_EXPIRES );
			
			// Lastly, we return the timespan from the datetime.now, and the expiration time based on the most recent watch time
			return mostRecentWatchTime - DateTime.Now;
		}
		
		public static List<DateTime> GetWatchTimesFromString()
		{
			List<DateTime> currentWatchTimes = new List<DateTime>();
			// An empty string splits into one empty item, which fails to parse, so no watches
			// yield an empty list.
			string[] watchTimeArray = s_watchTimes.Split(new char[]{','});
			
			foreach(string s in watchTimeArray)
			{
				DateTime watchTime;
				// Entries that fail to parse, or are 18 hours old or more, are skipped.
				if( DateTime.TryParse(s, out watchTime) && ( (DateTime.Now - watchTime).TotalHours < HOURS_TIL_TIME_EXPIRES ) )
					currentWatchTimes.Add(DateTime.Parse(s));
			}

			return currentWatchTimes;
		}

		public static bool HasAvailableAds()
		{
			Debug.Log( "Available Ads: " + (NUM_REWARDS_PER_DAY - GetWatchTimesFromString().Count));
			// The list is rebuilt here after the log line, so parsing and filtering run twice.
			return GetWatchTimesFromString().Count < NUM_REWARDS_PER_DAY;
		}
		#endregion

		#region AppState methods
		public static void ReadFromHashTable(Hashtable hashtable)
		{
			// Throws if the table has no "WatchTimes" entry.
			s_watchTimes = hashtable["WatchTimes"].ToString();
		}
		
		public static Hashtable WriteToHashTable()
		{
			Hashtable hashtable = new Hashtable();
			hashtable["WatchTimes"] = s_watchTimes;
			return hashtable;
		}
		#endregion
	}
}
