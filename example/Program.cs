// The host: it does the engine's part for the game's two scenes. With no argument it runs the
// game's start and the results screen of a finished run; with "gpgs", the Google Play Games
// test screen.
using System;
using System.Reflection;
using GARVETEC;
using UnityEngine;
using UnityEngine.UI;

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
		Console.Write(Engine.Drawn.Find(d => d.StartsWith("TextArea:")).Substring("TextArea:".Length));
	}

	private static void RunGame()
	{
		new GameObject("Game").AddComponent<GameStart>();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<PanelManager>();
		foreach (string name in new[] { "LevelRecapPanel", "StorePanel", "TitlePanel", "GameplayPanel" })
		{
			GameObject panel = new GameObject(name);
			panel.transform.SetParent(canvas.transform);
			panel.SetActive(false);
		}
		LevelRecapPanel recap = PanelManager.Instance.GetPanel("LevelRecapPanel").AddComponent<LevelRecapPanel>();
		Button continueButton = null;
		Text[] texts = new Text[3];
		foreach (FieldInfo field in typeof(LevelRecapPanel).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (field.IsDefined(typeof(SerializeField)))
			{
				GameObject view = new GameObject(field.Name);
				view.transform.SetParent(recap.transform);
				object value = field.FieldType == typeof(GameObject) ? (object)view : view.AddComponent(field.FieldType);
				Engine.SetField(recap, field.Name, value);
				continueButton = field.Name == "m_continueButton" ? (Button)value : continueButton;
				if (value is Text)
				{
					texts[Array.IndexOf(texts, null)] = (Text)value;
				}
			}
		}
		Engine.Frame();

		// The age the player gave at the age gate.
		PlayerPrefs.SetInt(AgeGateManager.USER_AGE_KEY, 30);
		GameStats stats = GameplayManager.Instance.GameStats;
		stats.DistanceTravelled = 12345.7f;
		stats.HoneyDropsCollected = 42;
		stats.Score = 98765;
		Console.WriteLine("Run over: LevelRecapPanel.Display");
		LevelRecapPanel.Display();
		Console.WriteLine("Results: " + texts[0].text + " | " + texts[1].text + " | " + texts[2].text);

		Console.WriteLine("Tap: Continue");
		continueButton.onClick.Invoke();
		for (int frame = 0; frame < 10 && !GameplayManager.Instance.HasContinued; frame++)
		{
			Engine.Frame();
		}
		Console.WriteLine("Run continued: " + GameplayManager.Instance.HasContinued + ", results shown: " + recap.gameObject.activeSelf + ", ads left: " + WatchAdTracker.HasAvailableAds());
	}
}
