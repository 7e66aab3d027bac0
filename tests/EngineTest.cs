using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine stand-in, an English culture and the Android platform.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Clear();
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Application.platform = RuntimePlatform.Android;
	}

	/// <summary>Builds an inactive object, as a scene holds it before it loads.</summary>
	protected static T Build<T>(string name, out GameObject gameObject) where T : Component
	{
		gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject.AddComponent<T>();
	}
}
