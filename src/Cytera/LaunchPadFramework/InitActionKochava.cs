using System.Collections;
using System.Collections.Generic;
using Cytera.MobileNetwork;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Crossplatform initializer for <see cref="KochavaManager"/>
	/// </summary>
    public class InitActionKochava : Cytera.LaunchPadFramework.CrossPlatformInitAction
    {
        private const string CONFIGURATION_ID = "KochavaManager";   
        
		/// <summary>
		/// Configure and set up each platform type for the KochavaManager init action
		/// Note: at this time , a single setup used for both types. This is an intentional decision . Down the road, We may need to
		/// move this to a Factory class, but at this time, an overkill . Keeping it simple.
		/// </summary>    
		public InitActionKochava() : base( true, false, null )
        {
			/// Setting up the default . This is just a convenient place for common settings for all platforms			
            SetDefaultType< KochavaManager >( CONFIGURATION_ID, (instance, targetSkuName, settings) => DefaultInit( instance, targetSkuName, settings ) );
			
 			/// No per-platform specific settings. This is an intentional decision. Keeping it simple
		}

		/// <summary>
		/// Loads settings and calls init function on the Kochava Manager instance
		/// </summary>
		/// <param name='instance'>
		/// Initialized instance of KochavaManager.
		/// </param>
		/// <param name='targetSkuName'>
		/// Unused for Kochava.
		/// </param>
		/// <param name='settings'>
		/// Dictionary containing the configuration settings
		/// </param>
		private void DefaultInit( KochavaManager instance, string targetSkuName, IDictionary<string, object> settings )
		{
			// The logger is attached before Configure, so messages from configuration go through
			// the shared logger.
			instance.SetLogger( Logger.Instance.LoggerDelegate );
			
			/// Create configuration object and fill it with data from settings
			KochavaManager.KochavaConfiguration configuration = new KochavaManager.KochavaConfiguration();
			
			// All six keys must be present, or the indexer throws KeyNotFoundException. Values
			// that are not strings become null. All three app ids are read whatever the running
			// platform, and targetSkuName is not consulted.
			configuration.KochavaAppIdIOS		= settings[ "KochavaAppIdIOS" ] as string;
			configuration.KochavaAppIdAndroid	= settings[ "KochavaAppIdAndroid" ] as string;
			configuration.KochavaAppIdKindle	= settings[ "KochavaAppIdKindle" ] as string;
			// Unboxing throws if the stored value is null or is not a bool, e.g. the string
			// "true".
			configuration.IncognitoMode			= (bool)( settings[ "IncognitoMode" ] );
			configuration.RequestAttribution	= (bool)( settings[ "RequestAttribution" ] );
			configuration.AppCurrency			= settings[ "AppCurrency" ] as string;
			
			instance.Configure( configuration );
		}
    }
}
