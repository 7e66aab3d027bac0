/*
 * Initialize loads the BuildSettings text and fills the static SKU and BundleIdentifier, which
 * every instance shares, and reports through the logger given to SetLogger.
 */
using System;
using UnityEngine;

namespace Cytera.MobileNetwork
{
	/// <summary>
	/// Reads the build's SKU and bundle identifier from the BuildSettings resource, one
	/// "Key=Value" a line.
	/// </summary>
	public class EnvironmentManager : MonoBehaviour
	{
		private const string BUILD_SETTINGS_PATH = "BuildSettings";

		private Action<object, string, LogType> m_logger = (source, message, logType) => {};

		public static string SKU { get; private set; }
		public static string BundleIdentifier { get; private set; }

		public void SetLogger(Action<object, string, LogType> logger)
		{
			m_logger = logger;
		}

		public virtual void Initialize()
		{
			// Cleared first, so a missing resource or key leaves null rather than a value from an
			// earlier call.
			SKU = null;
			BundleIdentifier = null;
			TextAsset buildSettings = Resources.Load<TextAsset>(BUILD_SETTINGS_PATH);
			if (buildSettings == null)
			{
				m_logger(this, "No " + BUILD_SETTINGS_PATH + " resource", LogType.Error);
				return;
			}
			foreach (string line in buildSettings.text.Split('\n'))
			{
				// Split at the first '=' only and trimmed, so "SKU = GOOGLE\r" gives GOOGLE. Lines
				// without '=' are skipped, and a repeated key keeps its last value.
				string[] pair = line.Split(new char[] { '=' }, 2);
				if (pair.Length < 2)
				{
					continue;
				}
				switch (pair[0].Trim())
				{
					case "SKU":
						SKU = pair[1].Trim();
						break;
					case "BundleIdentifier":
						BundleIdentifier = pair[1].Trim();
						break;
				}
			}
			m_logger(this, "SKU " + SKU + ", bundle " + BundleIdentifier, LogType.Log);
		}
	}
}
