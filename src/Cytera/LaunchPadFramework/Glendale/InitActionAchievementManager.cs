/*
 * Chooses the AchievementManager implementation at startup: a default type plus types keyed by
 * platform and SKU, all run through the same pre-init step. That step registers the instance with
 * Service and builds achievements from the SKU's configuration; each achievement reloads its saved
 * PlayerPrefs progress as it is built.
 */
using System.Collections.Generic;
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Glendale;
using Cytera.LaunchPadFramework.Utility;
using Cytera.MobileNetwork;
using UnityEngine;

namespace Cytera.LaunchPadFramework.Glendale
{
	[InitActionDependency(typeof(InitActionGooglePlayGameServices))]
	public class InitActionAchievementManager : CrossPlatformInitAction
	{
		private const string SYSTEM_CONFIGURATION_NAME = "AchievementManager";
		public InitActionAchievementManager() : base(false, false, null)
		{
			SetDefaultType<DefaultAchievementManager>(SYSTEM_CONFIGURATION_NAME, DefaultPreInit);

			AddType<GameCenterAchievementManager>(RuntimePlatform.IPhonePlayer, "IOS", SYSTEM_CONFIGURATION_NAME, DefaultPreInit);
			// Both Android entries share the platform and differ only by SKU name, GOOGLE or
			// AMAZON.
			AddType<GooglePlayGameServicesAchievementManager>(RuntimePlatform.Android, "GOOGLE", SYSTEM_CONFIGURATION_NAME, DefaultPreInit);
			AddType<AmazonGameCircleAchievementManager>(RuntimePlatform.Android, "AMAZON", SYSTEM_CONFIGURATION_NAME, DefaultPreInit);
		}

		private void DefaultPreInit(AchievementManager instance, string targetSkuName, IDictionary<string, object> settings)
		{
			// Set before the achievements are built, so Service.Get<AchievementManager> already
			// returns this instance.
			Service.Set<AchievementManager>(instance);
			
			IDictionary<string, object> systemDictionary = ConfigurationHelper.GetSKUDictionaryFromSystemDictionary(settings, targetSkuName);
			
			if(systemDictionary != null)
			{
				// Keys become achievement names; values are either an identifier string or a
				// dictionary holding id and totalValue.
				IDictionary<string, object> achievementDicts = systemDictionary["achievements"] as IDictionary<string, object>;

				foreach(KeyValuePair<string, object> entry in achievementDicts)
				{
					string identifierString = entry.Value as string;
					if(identifierString != null)
					{
						// if it's just a string - it's a simple, one-step achievement
						Achievement achievement = new Achievement(entry.Key, identifierString); 						
						instance.RegisterAchievement(achievement);
					}
					else
					{
						IDictionary<string, object> achievementDict = entry.Value as IDictionary<string, object>;
						// Entries that are neither a string nor a dictionary are skipped.
						if(achievementDict != null)
						{
							// if it's a dictionary - then it's a multi-step achievement
							string identifier = achievementDict["id"] as string;
							// Unboxing needs a boxed int here; any other numeric type throws
							// InvalidCastException.
							int totalValue = (int)achievementDict["totalValue"];
							Achievement achievement = new IncrementalAchievement(entry.Key, totalValue, identifier);
							instance.RegisterAchievement(achievement);
						}
					}
				}
			}
		}
	}
}
