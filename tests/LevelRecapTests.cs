/*
 * Drives LevelRecapPanel through its buttons as a player would. The constructor builds a Canvas
 * with a PanelManager and four inactive child panels, attaches LevelRecapPanel to the recap panel
 * and builds its views. It also fills in fixed GameStats. The tests check the formatted stats and
 * the rewarded-video continue flow, including an early close, pause and resume. They also check
 * the offline alert and the replay, store, home and Escape exits. GameplayManager, the static
 * F84MoPub state and SceneManager.Loaded are shared, so Loaded is cleared up front.
 */
using GARVETEC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelRecapTests : GameTest
{
	private readonly PanelManager m_panels;
	private readonly LevelRecapPanel m_recap;

	public LevelRecapTests()
	{
		// An ad component exists and rewarded video is initialized before any test requests an ad.
		new GameObject("Ads").AddComponent<F84MoPub>();
		F84MoPub.initializeRewardedVideo();
		GameObject root = new GameObject("Canvas");
		m_panels = root.AddComponent<PanelManager>();
		foreach (string name in new[] { "LevelRecapPanel", "StorePanel", "TitlePanel", "GameplayPanel" })
		{
			GameObject panel = new GameObject(name);
			panel.transform.SetParent(root.transform);
			// Panels start inactive, so Shown reports false until the PanelManager shows one.
			panel.SetActive(false);
		}
		m_recap = m_panels.GetPanel("LevelRecapPanel").AddComponent<LevelRecapPanel>();
		BuildViews(m_recap);

		GameStats stats = GameplayManager.Instance.GameStats;
		// 12345.7 is expected to show as "12,345 m", so the distance is truncated, not rounded.
		stats.DistanceTravelled = 12345.7f;
		stats.HoneyDropsCollected = 42;
		stats.Score = 98765;
		// Cleared so Loaded lists only scenes loaded during the test.
		SceneManager.Loaded.Clear();
	}

	private T View<T>(string field) where T : Component
	{
		return Find(field).GetComponent<T>();
	}

	/// <summary>
	/// Searches only the direct children of the recap panel by name; a null result makes View fail
	/// with a null reference.
	/// </summary>
	private GameObject Find(string field)
	{
		for (int i = 0; i < m_recap.transform.childCount; i++)
		{
			if (m_recap.transform.GetChild(i).gameObject.name == field)
			{
				return m_recap.transform.GetChild(i).gameObject;
			}
		}
		return null;
	}

	private bool Shown(string panel)
	{
		return m_panels.GetPanel(panel).activeSelf;
	}

	/// <summary>
	/// Requests the level-fail rewarded video, then advances one frame so it can become ready.
	/// </summary>
	private void PreloadAd()
	{
		F84MoPub.requestRewardedVideo(MoPubIds.LevelFailId.Get());
		Engine.Frame();
	}

	[Fact]
	public void ContinueAfterTheAdPlayedToItsEndLetsTheRunGoOnOnce()
	{
		PreloadAd();
		LevelRecapPanel.Display();
		Assert.Equal("12,345 m", View<Text>("m_distanceText").text);
		Assert.Equal("42", View<Text>("m_honeyDropsText").text);
		Assert.Equal("98,765", View<Text>("m_totalScoreText").text);
		Assert.True(Find("m_continueContainer").activeSelf);
		Assert.True(Find("m_videoContainer").activeSelf);
		// The video image turns white only after a frame has passed.
		Engine.Frame();
		Assert.Equal(Color.white, View<RawImage>("m_videoRawImage").color);

		View<Button>("m_continueButton").onClick.Invoke();
		// Closing the video before its end grants no continue, keeps the button usable and records
		// no watch time, so an ad is preloaded again for the next try.
		MoPubAndroid.CloseRewardedVideoBeforeItsEnd();
		Engine.Frame();
		Assert.False(GameplayManager.Instance.HasContinued);
		Assert.True(View<Button>("m_continueButton").interactable);
		Assert.Empty(WatchAdTracker.GetWatchTimesFromString());
		PreloadAd();

		View<Button>("m_continueButton").onClick.Invoke();
		// After the click the button is disabled, so a second tap cannot start another video.
		Assert.False(View<Button>("m_continueButton").interactable);
		// Continuing waits for the app to resume: nothing happens while it is paused.
		Engine.ApplicationPause(true);
		Engine.Frame();
		Assert.False(GameplayManager.Instance.HasContinued);
		Engine.ApplicationPause(false);
		Engine.Frame();

		Assert.True(GameplayManager.Instance.HasContinued);
		Assert.False(Shown("LevelRecapPanel"));
		Assert.Equal("Log: Music: gameplay_track", m_debug.FindLast(l => l.StartsWith("Log: Music")));
		Assert.Single(WatchAdTracker.GetWatchTimesFromString());
		// One more frame after continuing and the next level-fail ad is ready again.
		Engine.Frame();
		Assert.True(F84MoPub.isRewardedVideoReady(MoPubIds.LevelFailId.Get()));

		// The recap shown a second time hides the continue option, so a run can continue only
		// once.
		LevelRecapPanel.Display();
		Assert.False(Find("m_continueContainer").activeSelf);
	}

	[Fact]
	public void WithNoNetworkAndNoAdContinueShowsTheAlertElseItPlaysOnLoad()
	{
		GameStateManager.Instance.LocaleString = "fr-fr";
		LevelRecapPanel.Display();
		// No ad was preloaded, so both the continue and video containers stay hidden.
		Assert.False(Find("m_continueContainer").activeSelf);
		Assert.False(Find("m_videoContainer").activeSelf);

		InternetReachabilityVerifier.Instance.status = InternetReachabilityVerifier.Status.Offline;
		View<Button>("m_continueButton").onClick.Invoke();
		Assert.Contains("Warning: Alert: No connection: Please check your network connection and try again.", m_debug);

		InternetReachabilityVerifier.Instance.status = InternetReachabilityVerifier.Status.NetVerified;
		// Online with no ready ad, the click loads one. The run continues on the second frame,
		// once the ad has loaded and played.
		View<Button>("m_continueButton").onClick.Invoke();
		Engine.Frame();
		Assert.False(GameplayManager.Instance.HasContinued);
		Engine.Frame();
		Assert.True(GameplayManager.Instance.HasContinued);
	}

	[Fact]
	public void ReplayStoreHomeAndEscapeLeaveTheResults()
	{
		LevelRecapPanel.Display();
		View<Button>("m_replayButton").onClick.Invoke();
		// Replay loads EmptyScene first and then GameplayScene.
		Assert.Equal(new[] { "EmptyScene", "GameplayScene" }, SceneManager.Loaded);
		Assert.True(Shown("GameplayPanel"));
		Assert.False(Shown("LevelRecapPanel"));

		LevelRecapPanel.Display();
		View<Button>("m_storeButton").onClick.Invoke();
		// The store records that it was opened from the results screen.
		Assert.Equal("results_screen", StorePanel.LastScreen);
		Assert.True(Shown("StorePanel"));
		Assert.False(Shown("GameplayPanel"));

		LevelRecapPanel.Display();
		View<Button>("m_homeButton").onClick.Invoke();
		Assert.True(Shown("TitlePanel"));
		Assert.False(Shown("StorePanel"));

		// Panels are cleared first, so Escape acts on the recap shown by this Display call alone.
		m_panels.RemoveAllPanels();
		LevelRecapPanel.Display();
		Engine.PressedKey = KeyCode.Escape;
		Engine.Frame();
		Assert.True(Shown("TitlePanel"));
		Assert.False(Shown("LevelRecapPanel"));
		Assert.Equal(new[] { "EmptyScene" }, SceneManager.Loaded);
	}
}
