// Stand-in for the Kochava attribution plugin, an outside service that cannot be had here.
// Configure reports, through the logger set, the app id it would use on this platform.
using System;
using UnityEngine;

namespace Cytera.MobileNetwork
{
	public class KochavaManager : MonoBehaviour
	{
		public class KochavaConfiguration
		{
			public string KochavaAppIdIOS;
			public string KochavaAppIdAndroid;
			public string KochavaAppIdKindle;
			public bool IncognitoMode;
			public bool RequestAttribution;
			public string AppCurrency;
		}

		private Action<object, string, LogType> m_logger = (source, message, logType) => {};

		public void SetLogger(Action<object, string, LogType> logger)
		{
			m_logger = logger;
		}

		public void Configure(KochavaConfiguration configuration)
		{
			string appId = Application.platform == RuntimePlatform.IPhonePlayer ? configuration.KochavaAppIdIOS : configuration.KochavaAppIdAndroid;
			m_logger(this, "Kochava app " + appId + ", incognito " + configuration.IncognitoMode + ", attribution " + configuration.RequestAttribution + ", currency " + configuration.AppCurrency, LogType.Log);
		}
	}
}
