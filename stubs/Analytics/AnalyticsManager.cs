// Stand-in for the analytics service, which cannot be had here: each event is written to the
// log (Debug) instead of being sent.
using UnityEngine;

namespace CyteraMobile.CoreUnitySystems
{
	public static class AnalyticsManager
	{
		public static void LogUserInfo(string userIdHash, string source)
		{
			Debug.Log("Analytics user info: " + userIdHash + " from " + source);
		}

		public static void LogPageView(string page)
		{
			Debug.Log("Analytics page view: " + page);
		}

		public static void LogAd(string adType, string placement, string adUnitId, string action, string detail)
		{
			Debug.Log("Analytics ad: " + string.Join(" | ", adType, placement, adUnitId, action, detail));
		}

		public static void LogNavigation(string from, string to, string detail, string extra)
		{
			Debug.Log("Analytics navigation: " + from + " -> " + to);
		}
	}
}
