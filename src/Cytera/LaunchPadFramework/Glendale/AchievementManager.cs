using System.Collections.Generic;
using Cytera.MobileNetwork;
using Cytera.LaunchPadFramework;

namespace Cytera.LaunchPadFramework.Glendale
{
	/// <summary>
	/// Base of the platform achievement managers: keeps the registered achievements and records
	/// what was reported and acknowledged on each.
	/// </summary>
	public abstract class AchievementManager
	{
		protected Dictionary<string, Achievement> m_achievements = new Dictionary<string, Achievement>();

		public AchievementManager() {}

		public abstract void ReportAchievement(Achievement achievement, int currentValue);
		public abstract void ShowAchievementWindow();
		public abstract void AttemptAutoSignIn();

		public void RegisterAchievement(Achievement achievement)
		{
			m_achievements[achievement.Identifier] = achievement;
		}

		public Achievement GetAchievementFromIdentifier(string identifier)
		{
			Achievement achievement;
			m_achievements.TryGetValue(identifier, out achievement);
			return achievement;
		}

		protected void OnAchievementReported(Achievement achievement, int currentValue)
		{
			achievement.TransactionReported = new AchievementTransaction(achievement.Identifier, currentValue);
		}

		/// <summary>
		/// An identifier that was never registered has nothing to acknowledge.
		/// </summary>
		protected void OnAchievementAcknowledged(Achievement achievement, int currentValue)
		{
			if (achievement != null)
			{
				achievement.TransactionAcknowledged = new AchievementTransaction(achievement.Identifier, currentValue);
			}
		}
	}
}
