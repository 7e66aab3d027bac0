/*
 * Fallback manager: a report is at once treated as both reported and acknowledged with the same
 * value, and the window and sign-in calls do nothing.
 */
using Cytera.MobileNetwork;
using Cytera.LaunchPadFramework;

namespace Cytera.LaunchPadFramework.Glendale
{
	public class DefaultAchievementManager : AchievementManager
	{
		public DefaultAchievementManager() : base() {}

		public override void ReportAchievement (Achievement achievement, int currentValue)
		{
			OnAchievementReported(achievement, currentValue);
			OnAchievementAcknowledged(achievement, currentValue);
		}

		public override void ShowAchievementWindow ()
		{
		}

		public override void AttemptAutoSignIn ()
		{
		}
	}
}
