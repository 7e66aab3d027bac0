/*
 * Registers EnvironmentManager as the default type, plus iOS and Android subtypes, with the
 * cross-platform init action, and routes all three to the same CommonInit. CommonInit publishes
 * the instance through Service, gives it the shared logger delegate and initializes it. It then
 * checks the static SKU.
 */
using UnityEngine;
using System.Collections.Generic;
using Cytera.MobileNetwork;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Crossplatform initializer for <see cref="EnvironmentManager"/>
	/// </summary>
	public class InitActionEnvironmentManager : CrossPlatformInitAction
	{
		/// <summary>
		/// Configure and set up each platform type for the environment manager init action
		/// </summary>
		public InitActionEnvironmentManager() : base(true, true, null)
		{
			//Setup default initializer
			SetDefaultType<EnvironmentManager>((instance, targetSkuName, settings) => CommonInit(instance, targetSkuName, settings) );
		
			//Setup per platform initializers
			AddType<EnvironmentManagerIOS>(RuntimePlatform.IPhonePlayer, (instance, targetSkuName, settings) => CommonInit(instance, targetSkuName, settings));
			// Only the concrete subtype chosen varies by runtime platform; the setup steps are
			// shared.
			AddType<EnvironmentManagerAndroid>(RuntimePlatform.Android, (instance, targetSkuName, settings) => CommonInit(instance, targetSkuName, settings));
		}

		private void CommonInit(EnvironmentManager instance, string targetSkuName, IDictionary<string, object> settings)
		{
			Logger.LogWarning(this, "InitActionEnvironmentManager CommonInit");
			
			Service.Set<EnvironmentManager>(instance);
		
			Logger.LogWarning(this, "InitActionEnvironmentManager Initialize instance:");
			instance.SetLogger(Logger.Instance.LoggerDelegate);

			instance.Initialize();
			Logger.LogWarning(this, "Intialized EnvironmentManager");
			// SKU is read only after Initialize has run, and a null SKU is handled the same as an
			// empty one.
			if (string.IsNullOrEmpty( EnvironmentManager.SKU ) )
		    {
		    	Logger.LogFatal(this, "SKU not set! BuildSettings.txt must not have been generated!");
		    }
		}
    }
}
