/*
 * Registers HockeyAppManager and its iOS and Android subtypes under the "HockeyApp" configuration
 * id, all initialized by DefaultInit. DefaultInit walks the "SKUs" list from settings, where each
 * entry maps SKU names to dictionaries holding an "appID". The entry whose name matches the target
 * SKU supplies the appID, the package ID comes from EnvironmentManager.BundleIdentifier, and Init
 * follows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cytera.MobileNetwork;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Crossplatform initializer for <see cref="HockeyAppManager"/>
	/// </summary>
	public class InitActionHockeyApp : Cytera.LaunchPadFramework.CrossPlatformInitAction
	{	
		private const string CONFIGURATION_ID = "HockeyApp";
		
		/// <summary>
		/// Configure and set up each platform type for the HockeyApp
		/// </summary>
		public InitActionHockeyApp() : base( true, false, null )
		{
			//Setup default initializer
			SetDefaultType<HockeyAppManager>( CONFIGURATION_ID, (instance, targetSkuName, settings) => DefaultInit( instance, targetSkuName, settings ) );
		
			//Setup per platform initializers
			AddType<HockeyAppManagerIOS>( RuntimePlatform.IPhonePlayer, CONFIGURATION_ID, (instance, targetSkuName, settings) => DefaultInit( instance, targetSkuName, settings) );
			AddType<HockeyAppManagerAndroid>( RuntimePlatform.Android, CONFIGURATION_ID, (instance, targetSkuName, settings) => DefaultInit( instance, targetSkuName, settings) );
		}

		private void DefaultInit(HockeyAppManager instance, string targetSkuName, IDictionary<string, object> settings)
		{
			ArrayList SKUs = settings[ "SKUs" ] as ArrayList;
			
			foreach( object sku in SKUs )
			{
				string packageId = EnvironmentManager.BundleIdentifier;
				
				IDictionary<string, object> skuDict = sku as IDictionary<string, object>;
				foreach( string key in skuDict.Keys )
				{
					IDictionary<string, object> platformDict = skuDict[ key ] as IDictionary<string, object>;
					string appId = platformDict[ "appID" ] as string;
					
					// Both sides are uppercased, so a key "free" matches target "FREE"; if several
					// keys match, the last one visited wins.
					if( key.ToUpper() == targetSkuName.ToUpper() )
					{
						instance.packageID = packageId;
						instance.appID = appId;
					}
				}
			}
		
			// Init runs even when no SKU matched, leaving appID and packageID unassigned here.
			instance.Init();
		}
    }
}
