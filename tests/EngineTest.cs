using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cytera.LaunchPadFramework;
using Cytera.MobileNetwork;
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

/// <summary>
/// A Configurator in Service and a logger read from it; what reaches the device console
/// (standard output) and Debug is captured.
/// </summary>
public abstract class CaptureTest : EngineTest, IDisposable
{
	protected readonly StringWriter m_console = new StringWriter();
	protected readonly List<string> m_debug = new List<string>();
	private readonly TextWriter m_stdout = Console.Out;

	protected CaptureTest()
	{
		Console.SetOut(m_console);
		Application.logMessageReceived = (condition, stackTrace, type) => m_debug.Add(type + ": " + condition);
		Configurator configurator = new Configurator();
		configurator.Init(true);
		Service.Set<Configurator>(configurator);
		Cytera.LaunchPadFramework.Logger.Instance = null;
	}

	public void Dispose()
	{
		Console.SetOut(m_stdout);
		Application.logMessageReceived = null;
	}

	protected static List<string> Run(params InitAction[] actions)
	{
		List<string> events = new List<string>();
		InitManager manager = new InitManager(new EventDispatcher());
		foreach (InitAction action in actions)
		{
			manager.AddInitAction(action);
		}
		manager.EventDispatcher.AddListener<InitStartEvent>(e => { events.Add("Init " + e.numActions); return false; });
		manager.EventDispatcher.AddListener<InitActionStartEvent>(e => { events.Add("Start " + e.initAction.GetType().Name); return false; });
		manager.EventDispatcher.AddListener<InitActionCompleteEvent>(e => { events.Add("Complete " + e.initAction.GetType().Name); return false; });
		manager.EventDispatcher.AddListener<InitCompleteEvent>(e => { events.Add("Done"); return false; });
		manager.Process();
		return events;
	}
}
