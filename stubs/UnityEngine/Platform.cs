// Stand-in for the Unity engine's device side: Debug and its console, Application, Screen,
// Input and an in-memory PlayerPrefs. The host sets the platform, the screen and key presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }

		public static void Break()
		{
			Engine.Paused = true;
		}

		private static void Write(object message, LogType type)
		{
			Application.LogCallback callback = Application.logMessageReceived;
			if (callback != null)
			{
				callback(message == null ? "Null" : message.ToString(), string.Empty, type);
			}
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static LogCallback logMessageReceived;
		/// <summary>
		/// platform can be set in this stub, unlike Unity, where it is read-only and reports the
		/// device the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 420f;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.PressedKey == key;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory here and are lost when the process ends, unlike Unity, which
		/// saves them on the device.
		/// </summary>
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}
	}
}
