/*
 * Registers GooglePlayGameServicesManager through AddType for Android, "GOOGLE" and the
 * GooglePlayGameServices configuration. DefaultInit then puts the instance in Service and signs in
 * automatically when the settings ask for it.
 */
using System.Collections.Generic;
using Cytera.MobileNetwork;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Crossplatform initializer for <see cref="GooglePlayGameServicesManager"/>: only Android
	/// builds for the Google Play store have it.
	/// </summary>
	[InitActionDependency(typeof(InitActionEnvironmentManager))]
	public class InitActionGooglePlayGameServices : CrossPlatformInitAction
	{
		private const string CONFIGURATION_ID = "GooglePlayGameServices";

		public InitActionGooglePlayGameServices() : base(true, false, null)
		{
			AddType<GooglePlayGameServicesManager>(RuntimePlatform.Android, "GOOGLE", CONFIGURATION_ID, DefaultInit);
		}

		private void DefaultInit(GooglePlayGameServicesManager instance, string targetSkuName, IDictionary<string, object> settings)
		{
			Service.Set<GooglePlayGameServicesManager>(instance);

			// The settings must hold AutoSignInOnStart as a bool; a missing entry throws, as does
			// any other kind of value.
			if ((bool)settings["AutoSignInOnStart"])
			{
				instance.AttemptAutoSignIn();
			}
		}
	}
}
