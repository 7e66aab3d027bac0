/*
 * Shows no dialog: it logs a warning built from the no-network title and message strings.
 */
using UnityEngine;

namespace GARVETEC
{
	public class AlertHelper
	{
		public static void ShowNoNetworkConnectionAlert()
		{
			Debug.LogWarning("Alert: " + Strings.Get("NO_NETWORK_CONNECTION_TITLE") + ": " + Strings.Get("NO_NETWORK_CONNECTION_MESSAGE"));
		}
	}
}
