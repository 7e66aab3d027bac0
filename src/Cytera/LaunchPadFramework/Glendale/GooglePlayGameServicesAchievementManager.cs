/*
 * Bridges achievements to Google Play Game Services on Android. A report is first recorded through
 * OnAchievementReported. If the player is signed in, it is then sent as a step count or an unlock.
 * The service's unlock and steps-set events become acknowledgements. On other runtime platforms
 * only the local record happens, and the window and events do nothing.
 */
using UnityEngine;
using Cytera.MobileNetwork;

namespace Cytera.LaunchPadFramework.Glendale
{
	public class GooglePlayGameServicesAchievementManager : AchievementManager
	{
		public GooglePlayGameServicesAchievementManager() : base() 
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				GooglePlayGameServicesManager.AchievementUnlockedEvent += OnAchievementUnlocked;
				GooglePlayGameServicesManager.AchievementStepsSetEvent += OnAchievementStepsSet;
			}
		}

		public void OnAchievementUnlocked(string identifier)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				// -1 matches the value reported for one-step achievements.
				OnAchievementAcknowledged(GetAchievementFromIdentifier(identifier), -1);
			}
		}

		public void OnAchievementStepsSet(string identifier, int currentValue)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				OnAchievementAcknowledged(GetAchievementFromIdentifier(identifier), currentValue);
			}
		}

		public override void ReportAchievement (Achievement achievement, int currentValue)
		{
			if(achievement != null)
			{
				OnAchievementReported(achievement, currentValue);
				if(Application.platform == RuntimePlatform.Android)
				{
					GooglePlayGameServicesManager manager = Service.Get<GooglePlayGameServicesManager>();

					// When signed out nothing is sent from here; only the local record made above
					// remains.
					if(manager.IsSignedIn())
					{
						// Incremental achievements send the absolute step count, not a delta.
						if(achievement is IncrementalAchievement)
						{
							manager.SetCurrentStepsForAchievement(achievement.Identifier, currentValue);
						}
						else
						{
							manager.UnlockAchievement(achievement.Identifier);
						}
					}
				}
			}
		}

		public override void ShowAchievementWindow ()
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				if(!Service.Get<GooglePlayGameServicesManager>().IsSignedIn())
				{
					Service.Get<GooglePlayGameServicesManager>().BeginUserInitiatedSignIn();
					return;
				}
				
				Service.Get<GooglePlayGameServicesManager>().ShowAchievements();
			}
		}

		public override void AttemptAutoSignIn ()
		{
			if(Service.IsSet<GooglePlayGameServicesManager>())
			{
				Service.Get<GooglePlayGameServicesManager>().AttemptAutoSignIn();
			}
		}
	}
}
