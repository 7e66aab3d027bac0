/*
 * Holds the ad unit ID strings for three ad placements, one per platform and device size, and
 * picks one at call time. Get asks IsTablet, which measures the screen's physical height, and
 * returns the Android tablet or the Android phone string.
 */
using UnityEngine;

namespace GARVETEC
{
	public class MoPubIds
	{
		public static MoPubId				TrailerId = new MoPubId("TRAILER_IOS_PHONE_AD_UNIT_ID","TRAILER_IOS_TABLET_AD_UNIT_ID","TRAILER_ANDROID_PHONE_AD_UNIT_ID", "TRAILER_ANDROID_TABLET_AD_UNIT_ID");
		public static MoPubId				LevelFailId = new MoPubId("LEVEL_FAIL_IOS_PHONE_AD_UNIT_ID","LEVEL_FAIL_IOS_TABLET_AD_UNIT_ID","LEVEL_FAIL_ANDROID_PHONE_AD_UNIT_ID","LEVEL_FAIL_ANDROID_TABLET_AD_UNIT_ID");
		public static MoPubId				DailyRewardId = new MoPubId("DAILY_REWARD_IOS_PHONE_AD_UNIT_ID","DAILY_REWARD_IOS_TABLET_AD_UNIT_ID","DAILY_REWARD_ANDROID_PHONE_AD_UNIT_ID","DAILY_REWARD_ANDROID_TABLET_AD_UNIT_ID");
	}

	public class MoPubId
	{
		private string 						m_iosPhone;
		private string 						m_iosTablet;
		private string 						m_androidPhone;
		private string 						m_androidTablet;

		public MoPubId(string iosPhone, string iosTablet, string androidPhone, string androidTablet)
		{
			m_iosPhone = iosPhone;
			m_iosTablet = iosTablet;
			m_androidPhone = androidPhone;
			m_androidTablet = androidTablet;
		}

		public string Get()
		{
			if(IsTablet())
				return m_androidTablet;
			return m_androidPhone;
		}

		public static bool IsTablet()
		{
			// Screen.height is in pixels and Screen.dpi in dots per inch, so 1920 / 400 gives 4.8
			// inches and counts as a phone; a dpi of 0 makes the quotient infinite, which counts
			// as a tablet.
			float heightInches = Screen.height / Screen.dpi;
			
			if(heightInches < 5.3)
				return false;
			return true;
		}
	}
}
