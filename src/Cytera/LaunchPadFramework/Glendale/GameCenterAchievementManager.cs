/*
 * iOS manager registered by the init action; Init and every override are empty, so a report is
 * neither recorded nor forwarded.
 */
using Cytera.LaunchPadFramework;
using Cytera.MobileNetwork;

namespace Cytera.LaunchPadFramework.Glendale
{
	public class GameCenterAchievementManager : AchievementManager, IInitializable
	{
		protected GameCenterManager m_gameCenterManager;

		public GameCenterAchievementManager () : base() {}

		//***********************
		//PUBLIC METHODS
		public virtual void Init()
		{
		}

		public void OnAchievementFinished(string identifier)
		{
		}

		public override void ReportAchievement (Achievement achievement, int currentValue)
		{
		}

		public override void ShowAchievementWindow ()
		{
		}

		public override void AttemptAutoSignIn ()
		{
		}

		//********************
		//PRIVATE METHODS
		protected float GetProgressPercentage(int currentValue, int total)
		{
			// Gives progress as a percentage, e.g. 30 of 40 gives 75.0; the float cast stops
			// integer truncation.
			return 100.0f * ((float)currentValue / total);
		}
	}
}
