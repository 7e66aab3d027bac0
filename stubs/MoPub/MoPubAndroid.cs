// Stand-in for the MoPub Android plugin, an ad service that cannot be had here. A requested ad
// loads, and a shown one plays to its end, its callbacks reaching the game on the next frames
// through the MoPubAndroidManager component (as the plugin's messages do); a paused video waits.
// A rewarded video requested before initializeRewardedVideo fails to load. The host can close a
// playing video before its end, as the player does: it closes with no reward.
// A new manager starts the plugin afresh, as a new run of the app does.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both classes share static state. MoPubAndroidManager.Update drains only the callbacks queued
/// before its pass, so a callback queued during that pass waits a frame. A shown rewarded video
/// completes on the first unpaused Update that finds it still playing, raising completed with
/// amount 1 and then closed.
/// </summary>
public static class MoPubAndroid
{
	internal static readonly Queue<Action> Callbacks = new Queue<Action>();
	internal static readonly HashSet<string> ReadyInterstitials = new HashSet<string>();
	internal static readonly HashSet<string> ReadyRewardedVideos = new HashSet<string>();
	internal static string PlayingRewardedVideo;
	internal static bool Paused;
	internal static bool RewardedVideoInitialized;

	public static void requestInterstitalAd(string adUnitId)
	{
		requestInterstitalAdWithKeywords(adUnitId, null);
	}

	public static void requestInterstitalAdWithKeywords(string adUnitId, string keywords)
	{
		Debug.Log("MoPub interstitial request " + adUnitId + (keywords == null ? string.Empty : " keywords " + keywords));
		Callbacks.Enqueue(() =>
		{
			ReadyInterstitials.Add(adUnitId);
			MoPubAndroidManager.InterstitialLoaded();
		});
	}

	public static bool isInterstitalAdReady(string adUnitId)
	{
		return ReadyInterstitials.Contains(adUnitId);
	}

	public static void showInterstitalAd(string adUnitId)
	{
		if (ReadyInterstitials.Remove(adUnitId))
		{
			Callbacks.Enqueue(() => MoPubAndroidManager.InterstitialDismissed());
		}
	}

	public static void initializeRewardedVideo()
	{
		RewardedVideoInitialized = true;
	}

	public static void requestRewardedVideo(string adUnitId, bool showPrePopup, bool showPostPopup)
	{
		Debug.Log("MoPub rewarded video request " + adUnitId);
		if (!RewardedVideoInitialized)
		{
			Callbacks.Enqueue(() => MoPubAndroidManager.RewardedVideoLoadFailed());
			return;
		}
		Callbacks.Enqueue(() =>
		{
			ReadyRewardedVideos.Add(adUnitId);
			MoPubAndroidManager.RewardedVideoLoaded();
		});
	}

	public static bool isRewardedVideoReady(string adUnitId)
	{
		return ReadyRewardedVideos.Contains(adUnitId);
	}

	public static void showRewardedVideo(string adUnitId)
	{
		if (!ReadyRewardedVideos.Remove(adUnitId))
		{
			Callbacks.Enqueue(() => MoPubAndroidManager.RewardedVideoPlaybackError());
			return;
		}
		PlayingRewardedVideo = adUnitId;
	}

	public static void CloseRewardedVideoBeforeItsEnd()
	{
		PlayingRewardedVideo = null;
		Callbacks.Enqueue(() => MoPubAndroidManager.RewardedVideoClosed());
	}

	public static void pauseRewardedVideo()
	{
		Paused = true;
	}

	public static void resumeRewardedVideo()
	{
		Paused = false;
	}
}

public class MoPubAndroidManager : MonoBehaviour
{
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialFailedEvent;
	public static event Action onInterstitialDismissedEvent;
	public static event Action onRewardedVideoLoadSuccessEvent;
	public static event Action onRewardedVideoLoadFailureEvent;
	public static event Action onRewardedVideoPlaybackErrorEvent;
	public static event Action<string, int> onRewardedVideoCompletedEvent;
	public static event Action onRewardedVideoClosedEvent;

	private void Awake()
	{
		onInterstitialLoadedEvent = onInterstitialFailedEvent = onInterstitialDismissedEvent = null;
		onRewardedVideoLoadSuccessEvent = onRewardedVideoLoadFailureEvent = onRewardedVideoPlaybackErrorEvent = onRewardedVideoClosedEvent = null;
		onRewardedVideoCompletedEvent = null;
		MoPubAndroid.Callbacks.Clear();
		MoPubAndroid.ReadyInterstitials.Clear();
		MoPubAndroid.ReadyRewardedVideos.Clear();
		MoPubAndroid.PlayingRewardedVideo = null;
		MoPubAndroid.Paused = false;
		MoPubAndroid.RewardedVideoInitialized = false;
	}

	private void Update()
	{
		string playing = MoPubAndroid.PlayingRewardedVideo;
		int count = MoPubAndroid.Callbacks.Count;
		for (int i = 0; i < count; i++)
		{
			MoPubAndroid.Callbacks.Dequeue()();
		}
		if (playing != null && !MoPubAndroid.Paused && playing == MoPubAndroid.PlayingRewardedVideo)
		{
			MoPubAndroid.PlayingRewardedVideo = null;
			if (onRewardedVideoCompletedEvent != null)
			{
				onRewardedVideoCompletedEvent(playing, 1);
			}
			Raise(onRewardedVideoClosedEvent);
		}
	}

	internal static void InterstitialLoaded() { Raise(onInterstitialLoadedEvent); }
	internal static void InterstitialDismissed() { Raise(onInterstitialDismissedEvent); }
	internal static void RewardedVideoLoaded() { Raise(onRewardedVideoLoadSuccessEvent); }
	internal static void RewardedVideoLoadFailed() { Raise(onRewardedVideoLoadFailureEvent); }
	internal static void RewardedVideoPlaybackError() { Raise(onRewardedVideoPlaybackErrorEvent); }
	internal static void RewardedVideoClosed() { Raise(onRewardedVideoClosedEvent); }

	private static void Raise(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
	}
}
