/*
 * Runs the whole start-up once: GameStart on a new object, then one frame. The console lines
 * tagged Start-up must show the six init actions in order. The test then checks the services,
 * watch times, strings and Facebook state they leave behind, and that ads load afterwards.
 */
using System.Collections;
using System.Reflection;
using Cytera.LaunchPadFramework.Glendale;
using Cytera.MobileNetwork;
using Facebook.Unity;
using GARVETEC;
using UnityEngine;
using Xunit;

public class GameStartTests : CaptureTest
{
	[Fact]
	public void TheStartRunsTheInitActionsInOrderThenLoadsTheGame()
	{
		((IDictionary)typeof(Strings).GetField("m_dictionary", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		FB.Clear();
		WatchAdTracker.SetWatchTimeNow();
		// One watch is recorded and then the list is emptied. After start-up, exactly one watch
		// time is expected.
		WatchAdTracker.ReadFromHashTable(new Hashtable { { "WatchTimes", string.Empty } });

		new GameObject("Game").AddComponent<GameStart>();
		Engine.Frame();

		// Only lines with the Start-up tag are kept. Substring skips the 8 letters of "Start-up"
		// plus the space after it, so a line ending "Start-up complete" gives "complete".
		string[] lines = System.Array.FindAll(m_console.ToString().Split(System.Environment.NewLine), l => l.Contains("[GARVETEC.GameStart] Start-up"));
		Assert.Equal(new[] { "6 init actions", "InitActionEnvironmentManager done", "InitActionHockeyApp done", "InitActionKochava done",
			"InitActionGooglePlayGameServices done", "InitActionAchievementManager done", "InitActionLocalNotificationPlugin done", "complete" },
			System.Array.ConvertAll(lines, l => l.Substring(l.IndexOf("Start-up") + 9).Trim()));
		Assert.IsType<GooglePlayGameServicesAchievementManager>(Service.Get<AchievementManager>());
		Assert.IsType<LocalNotificationPluginAndroid>(Service.Get<LocalNotificationPlugin>());
		Assert.Single(WatchAdTracker.GetWatchTimesFromString());
		Assert.Equal("%N m", Strings.Get("DISTANCE_TEXT"));
		Assert.True(FB.IsInitialized);

		F84MoPub.requestRewardedVideo("START");
		Engine.Frame();
		Assert.True(F84MoPub.isRewardedVideoReady("START"));
	}
}
