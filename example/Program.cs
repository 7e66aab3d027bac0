// The host: it does the engine's part for the game's two scenes. With no argument it runs the
// game's start and the results screens of two runs, tapping only the buttons a player sees;
// with "gpgs", the Google Play Games test screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using GARVETEC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fakes an Android phone and sends the engine log to the console, then plays the chosen scene by
/// advancing Engine.Frame and tapping. The test screen is tapped by setting Engine.ClickedButton
/// before a frame. The game path builds the canvas and panels by hand, gives LevelRecapPanel's
/// serialized fields new child objects by reflection, and taps its buttons by invoking their
/// onClick.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 420;
		Application.logMessageReceived = (condition, stackTrace, type) => Console.WriteLine("Debug " + type + ": " + condition);

		if (args.Length > 0 && args[0] == "gpgs")
		{
			RunTestScreen();
		}
		else
		{
			RunGame();
		}
	}

	private static void RunTestScreen()
	{
		new GameObject("SampleGPGS").AddComponent<SampleGPGSGameController>();
		Engine.Frame();
		foreach (string button in new[] { "User Initiated Sign In", "Unlock Achievement", "Submit Score" })
		{
			Console.WriteLine("Tap: " + button);
			Engine.ClickedButton = button;
			Engine.Frame();
		}
		Engine.Frame();
		Console.WriteLine("On-screen log:");
		// Prints the first drawn entry that starts with "TextArea:", without that prefix; if none
		// was drawn, Find gives null and Substring throws.
		Console.Write(Engine.Drawn.Find(d => d.StartsWith("TextArea:")).Substring("TextArea:".Length));
	}

	private static void RunGame()
	{
		new GameObject("Game").AddComponent<GameStart>();
		GameObject canvas = new GameObject("Canvas");
		// PanelManager is added before its panels exist, because GetPanel searches the canvas's
		// children only when it is called. PanelManager.Instance, read just below, is what its
		// Awake sets.
		canvas.AddComponent<PanelManager>();
		foreach (string name in new[] { "LevelRecapPanel", "StorePanel", "TitlePanel", "GameplayPanel" })
		{
			GameObject panel = new GameObject(name);
			panel.transform.SetParent(canvas.transform);
			panel.SetActive(false);
		}
		LevelRecapPanel recap = PanelManager.Instance.GetPanel("LevelRecapPanel").AddComponent<LevelRecapPanel>();
		Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
		// Each non-public instance field marked SerializeField gets a child object named after the
		// field: the object itself for a GameObject field, otherwise a new component of the
		// field's type. The views dictionary keeps them by field name for EndRun and Tap.
		foreach (FieldInfo field in typeof(LevelRecapPanel).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (field.IsDefined(typeof(SerializeField)))
			{
				GameObject view = views[field.Name] = new GameObject(field.Name);
				view.transform.SetParent(recap.transform);
				Engine.SetField(recap, field.Name, field.FieldType == typeof(GameObject) ? (object)view : view.AddComponent(field.FieldType));
			}
		}
		// Placed under its container, so Shown, which checks activeInHierarchy, follows the
		// container's state too.
		views["m_continueButton"].transform.SetParent(views["m_continueContainer"].transform);
		Engine.Frame();

		// The age the player gave at the age gate.
		PlayerPrefs.SetInt(AgeGateManager.USER_AGE_KEY, 30);
		EndRun(views, 12345.7f, 42, 98765);
		for (int frame = 0; frame < 3; frame++)
		{
			Engine.Frame();
		}
		Tap(views["m_replayButton"]);
		EndRun(views, 23456.2f, 77, 154321);
		Tap(views["m_continueButton"]);
		// At most ten frames, stopping as soon as HasContinued turns true; GameplayManager's
		// handler of LevelRecapPanel.OnContinueEvent sets it.
		for (int frame = 0; frame < 10 && !GameplayManager.Instance.HasContinued; frame++)
		{
			Engine.Frame();
		}
		Console.WriteLine("Run continued: " + GameplayManager.Instance.HasContinued + ", results shown: " + recap.gameObject.activeSelf + ", watches recorded: " + WatchAdTracker.GetWatchTimesFromString().Count);
	}

	private static void EndRun(Dictionary<string, GameObject> views, float distance, int honeyDrops, int score)
	{
		GameStats stats = GameplayManager.Instance.GameStats;
		stats.DistanceTravelled = distance;
		stats.HoneyDropsCollected = honeyDrops;
		stats.Score = score;
		Console.WriteLine("Run over: LevelRecapPanel.Display");
		LevelRecapPanel.Display();
		Console.WriteLine("Results: " + views["m_distanceText"].GetComponent<Text>().text + " | " + views["m_honeyDropsText"].GetComponent<Text>().text
			+ " | " + views["m_totalScoreText"].GetComponent<Text>().text + ", continue offered: " + Shown(views["m_continueButton"]));
	}

	private static bool Shown(GameObject view)
	{
		return view.activeInHierarchy && view.GetComponent<Button>().interactable;
	}

	/// <summary>A player taps only a button that is shown.</summary>
	private static void Tap(GameObject view)
	{
		Console.WriteLine("Tap: " + view.name + (Shown(view) ? string.Empty : " (not shown, not tapped)"));
		if (Shown(view))
		{
			view.GetComponent<Button>().onClick.Invoke();
		}
	}
}
