/*
 * Exercises the ad layer. F84MoPub derives an age bucket from the stored player age and takes
 * rewarded and interstitial calls, whose callbacks arrive only on a later Engine.Frame.
 * WatchAdTracker limits ad watches within a time window and keeps them with the game state.
 * GameTest sets the stored age to 30 and clears the watch times before each test.
 */
using System;
using System.Collections.Generic;
using GARVETEC;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void MoPubAgeBucketAdsAndCallbacksReachTheGame()
	{
		// GameTest's stored age of 30 gives bucket 8. A stored age of 2 gives bucket 1.
		Assert.Equal(8, F84MoPub.GetUserAgeBucket);
		PlayerPrefs.SetInt(AgeGateManager.USER_AGE_KEY, 2);
		Assert.Equal(1, F84MoPub.GetUserAgeBucket);

		F84MoPub moPub = new GameObject("Ads").AddComponent<F84MoPub>();
		Assert.NotNull(moPub.GetComponent<MoPubAndroidManager>());
		List<string> events = new List<string>();
		F84MoPub.OnRewardedVideoLoadedEvent = () => events.Add("loaded");
		F84MoPub.OnRewardedVideoCompletedEvent = (id, amount) => events.Add("completed " + id);
		F84MoPub.OnRewardedVideoDidDisappearEvent = () => events.Add("closed");
		F84MoPub.OnInterstitialLoadedEvent = () => events.Add("interstitial");
		F84MoPub.OnInterstitialDismissedEvent = () => events.Add("dismissed");

		F84MoPub.initializeRewardedVideo();
		F84MoPub.requestRewardedVideo("REWARDED");
		Assert.False(F84MoPub.isRewardedVideoReady("REWARDED"));
		// A load completes on the next frame, not during the request.
		Engine.Frame();
		Assert.True(F84MoPub.isRewardedVideoReady("REWARDED"));
		F84MoPub.showRewardedVideo("REWARDED");
		// While paused, a frame delivers nothing new. Completion and close arrive only after
		// resume.
		F84MoPub.pauseRewardedVideo();
		Engine.Frame();
		Assert.Equal(new[] { "loaded" }, events);
		F84MoPub.resumeRewardedVideo();
		Engine.Frame();
		Assert.Equal(new[] { "loaded", "completed REWARDED", "closed" }, events);

		F84MoPub.requestInterstitialAd("INTERSTITIAL", "age:8");
		F84MoPub.requestInterstitialAd("INTERSTITIAL");
		Engine.Frame();
		Assert.True(F84MoPub.isInterstitalAdReady("INTERSTITIAL"));
		F84MoPub.showInterstitialAd("INTERSTITIAL");
		Engine.Frame();
		// Both requests raise a loaded event, and the dismissal follows the show. The first three
		// entries are the rewarded events.
		Assert.Equal(new[] { "interstitial", "interstitial", "dismissed" }, events.GetRange(3, 3));
		Assert.Contains("Log: MoPub interstitial request INTERSTITIAL keywords age:8", m_debug);
		Assert.Contains("Log: MoPub interstitial request INTERSTITIAL", m_debug);
	}

	[Fact]
	public void NineWatchesIn18HoursUseUpTheAdsAndAreSavedWithTheGameState()
	{
		int updates = 0;
		WatchAdTracker.OnWatchTimesUpdated = () => updates++;
		// One watch 20 hours ago, eight at 8 down to 1 hours ago, and the one now make ten
		// updates. The test expects the ads to be used up, with about 18 hours to wait.
		WatchAdTracker.SetWatchTime(DateTime.Now.AddHours(-20));
		for (int i = 8; i > 0; i--)
		{
			WatchAdTracker.SetWatchTime(DateTime.Now.AddHours(-i));
		}
		Assert.True(WatchAdTracker.HasAvailableAds());
		WatchAdTracker.SetWatchTimeNow();
		Assert.False(WatchAdTracker.HasAvailableAds());
		Assert.Equal(10, updates);
		Assert.InRange(WatchAdTracker.GetTimeUntilNextAvailableAd(), TimeSpan.FromHours(18) - TimeSpan.FromSeconds(3), TimeSpan.FromHours(18));
		Assert.StartsWith("17:59:5", WatchAdTracker.GetTimeStringUntilNextAvailableAd());

		// An empty WatchTimes string clears the list. Loading the game state then gives nine watch
		// times back.
		WatchAdTracker.ReadFromHashTable(new System.Collections.Hashtable { { "WatchTimes", string.Empty } });
		Assert.True(WatchAdTracker.HasAvailableAds());
		GameStateManager.Instance.Load();
		Assert.Equal(9, WatchAdTracker.GetWatchTimesFromString().Count);
	}
}
