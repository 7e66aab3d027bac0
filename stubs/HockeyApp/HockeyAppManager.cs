// Stand-in for the HockeyApp crash-reporting plugin, an outside service that cannot be had here.
// Init only reports, through Debug, the app it would report crashes for.
using UnityEngine;

namespace Cytera.MobileNetwork
{
	public class HockeyAppManager : MonoBehaviour
	{
		public string appID;
		public string packageID;

		public virtual void Init()
		{
			Debug.Log("HockeyApp crash reporting for " + packageID + " as app " + appID);
		}
	}

	public class HockeyAppManagerIOS : HockeyAppManager
	{
	}

	public class HockeyAppManagerAndroid : HockeyAppManager
	{
	}
}
