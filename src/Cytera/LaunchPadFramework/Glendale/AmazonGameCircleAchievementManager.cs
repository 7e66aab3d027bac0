/*
 * Android manager selected for the AMAZON SKU; reporting, the window and sign-in are empty, so a
 * report is never recorded.
 */
using UnityEngine;
using Cytera.MobileNetwork;
using Cytera.LaunchPadFramework;

namespace Cytera.LaunchPadFramework.Glendale
{
	public class AmazonGameCircleAchievementManager : AchievementManager
	{
		public AmazonGameCircleAchievementManager() : base() {}

		public override void ReportAchievement (Achievement achievement, int currentValue)
		{
		}

		public override void ShowAchievementWindow ()
		{
		}

		public override void AttemptAutoSignIn ()
		{
		}

		protected float GetProgressPercentage(int currentValue, int total)
		{
			// Float division keeps fractions: 25 of 200 gives 12.5.
			return 100.0f * ((float)currentValue / total);
		}
	}
}
