/*
 * Shows the end-of-run recap: it fills the distance, drop and score texts from the current game's
 * stats, plays a trailer clip for two locales, and can offer one continue in exchange for a
 * rewarded ad. Display hands over the stats and adds the panel. OnEnable subscribes to ad and
 * player events and decides what to show, and OnDisable unsubscribes and moves to the next clip. A
 * continue goes from the button to ShowRewardVideo, either at once or after the loaded event, and
 * the disappear handler grants it only if the completed event set m_rewardReceived first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GARVETEC
{
	public class LevelRecapPanel : MonoBehaviour
	{
		/// <summary>
		/// Raised only after a fully watched rewarded ad closes, so listeners can resume the run.
		/// </summary>
		public static Action OnContinueEvent;
		/// <summary>
		/// Static, so the clip choice carries across instances. Awake picks a random start and
		/// OnDisable advances it cyclically; with five clips, index 4 wraps to (4+1)%5 = 0.
		/// </summary>
		static int m_videoIndex	= 0;
		static System.String[] m_videos = {"jr_0345.mp4", "bc_0040.mp4", "bt_0455.mp4", "bt_0541.mp4", "bt_0661.mp4"};
		
		[SerializeField] private Button m_replayButton;
		[SerializeField] private Button m_storeButton;
		[SerializeField] private Button m_homeButton;
		[SerializeField] private Button m_replayKitButton;
		[SerializeField] private Button m_continueButton;
		[SerializeField] private Text m_distanceText;
		[SerializeField] private Text m_honeyDropsText;
		[SerializeField] private Text m_totalScoreText;
		[SerializeField] private GameObject m_statsContainer;
		[SerializeField] private GameObject m_continueContainer;
		[SerializeField] private GameObject m_videoContainer;
		[SerializeField] private RawImage m_videoRawImage;
		[SerializeField] private MediaPlayerCtrl m_mediaPlayerCtrl;
		/// <summary>
		/// Set when the player asked to continue before an ad was ready, so the loaded handler
		/// knows to show it; reset on each enable so a stale request from an earlier showing can't
		/// auto-play an ad.
		/// </summary>
		bool m_moPubVideoShouldPlay = false;
		/// <summary>
		/// Cleared just before an ad is shown and set by the completed event; the disappear handler
		/// reads it to tell a finished ad from one closed early.
		/// </summary>
		bool m_rewardReceived = false;

		GameStats m_gameStats;

		public static void Display()
		{
			var panel = PanelManager.Instance.GetPanel("LevelRecapPanel").GetComponent<LevelRecapPanel>();
			// The stats are assigned before AddPanel, so they are already in place if adding the
			// panel enables it and runs OnEnable.
			panel.m_gameStats = GameplayManager.Instance.GameStats;
			PanelManager.Instance.AddPanel(panel.gameObject);

			AudioManager.Instance.PlayMusic("store_track", 1f, true, 1f);
		}

		void Awake()
		{
			m_videoIndex = UnityEngine.Random.Range(0, m_videos.Length);

			m_replayButton.onClick.AddListener(OnReplayButtonClicked);
			m_storeButton.onClick.AddListener(OnStoreButtonClicked);
			m_homeButton.onClick.AddListener(OnHomeButtonClicked);
			m_replayKitButton.onClick.AddListener(OnReplayKitClicked);
			m_continueButton.onClick.AddListener(OnContinueButtonClicked);
		}
		
		void OnEnable()
		{
			CyteraMobile.CoreUnitySystems.AnalyticsManager.LogPageView("result_screen");

			m_moPubVideoShouldPlay = false;

			F84MoPub.OnRewardedVideoLoadedEvent += HandleOnRewardedVideoLoadedEvent;
			F84MoPub.OnRewardedVideoDidDisappearEvent += HandleOnRewardedVideoDidDisappearEvent;	
			F84MoPub.OnRewardedVideoCompletedEvent += HandleOnRewardedVideoCompletedEvent;
			F84MoPub.OnRewardedVideoFailedToLoadEvent += HandleOnRewardedVideoFailedEvent;	
			F84MoPub.OnRewardedVideoFailedToPlayEvent += HandleOnRewardedVideoFailedToPlayEvent;	

			if (GameStateManager.Instance != null && GameStateManager.Instance.IsReplayKitEnabled && AgeGateManager.IsOldEnough)
			{
				m_replayKitButton.gameObject.SetActive(true);
			}
			else
			{
				m_replayKitButton.gameObject.SetActive(false);
			}
			
			// With no stats, the three texts keep whatever they showed before.
			if(m_gameStats != null)
			{
				// The cast truncates the distance; 1234.7 becomes 1234, grouped as "1,234" in a
				// culture that uses commas, and then replaces the %N placeholder.
				m_distanceText.text    = Strings.Get("DISTANCE_TEXT").Replace("%N", ((int)m_gameStats.DistanceTravelled).ToString("n0", GameStateManager.Instance.GetRelevantCultureInfo()));
				m_honeyDropsText.text  = m_gameStats.HoneyDropsCollected.ToString();
				m_totalScoreText.text  = m_gameStats.Score.ToString("n0", GameStateManager.Instance.GetRelevantCultureInfo());
			}

			// The continue offer is decided once, here. If the ad becomes ready later through the
			// preload below, the container stays hidden until the panel is enabled again.
			if (GameplayManager.Instance.HasContinued == false && AgeGateManager.IsOldEnough && WatchAdTracker.HasAvailableAds() && F84MoPub.isRewardedVideoReady(MoPubIds.LevelFailId.Get()) == true)
			{
				m_continueContainer.SetActive(true);
				m_continueButton.interactable = true;
		
				CyteraMobile.CoreUnitySystems.AnalyticsManager.LogAd("rewarded_video", "Ad Colony/Level Fail", "", "trigger_achieved", "");
				CyteraMobile.CoreUnitySystems.AnalyticsManager.LogAd("rewarded_video", "Ad Colony/Level Fail", "", "offer_extended", "");
			}
			else
			{
				m_continueContainer.SetActive(false);
			}
			
			// The image stays black until the first frame arrives, so no stale frame is shown.
			m_videoRawImage.color = Color.black;
			m_mediaPlayerCtrl.OnVideoFirstFrameReady += OnVideoFirstFrameReady;
			m_mediaPlayerCtrl.OnVideoError += OnVideoError;
			m_mediaPlayerCtrl.OnEnd += OnVideoEnd;

			// The trailer plays only for these two locales; otherwise its container is hidden and
			// no clip is loaded.
			if (GameStateManager.Instance.LocaleString == "en-us" || GameStateManager.Instance.LocaleString == "zh-cn")
			{
				m_mediaPlayerCtrl.m_bAutoPlay = true;
                m_mediaPlayerCtrl.Load(m_videos[m_videoIndex]);
				m_mediaPlayerCtrl.Play();
				m_videoContainer.SetActive(true);
			}
			else
			{
				m_videoContainer.SetActive(false);
			}

			// Preloading ad
			if (F84MoPub.isRewardedVideoReady(MoPubIds.LevelFailId.Get()) == false)
			{
				F84MoPub.requestRewardedVideo(MoPubIds.LevelFailId.Get(), false, false);
			}
		}

		void OnDisable()
		{
			F84MoPub.OnRewardedVideoLoadedEvent -= HandleOnRewardedVideoLoadedEvent;
			F84MoPub.OnRewardedVideoDidDisappearEvent -= HandleOnRewardedVideoDidDisappearEvent;	
			F84MoPub.OnRewardedVideoCompletedEvent -= HandleOnRewardedVideoCompletedEvent;
			F84MoPub.OnRewardedVideoFailedToLoadEvent -= HandleOnRewardedVideoFailedEvent;	
			F84MoPub.OnRewardedVideoFailedToPlayEvent -= HandleOnRewardedVideoFailedToPlayEvent;	

			// Restores normal time in case the game paused it while the panel was up.
			Time.timeScale = 1;
			m_mediaPlayerCtrl.OnVideoFirstFrameReady -= OnVideoFirstFrameReady;
			m_mediaPlayerCtrl.OnVideoError -= OnVideoError;
			m_mediaPlayerCtrl.OnEnd -= OnVideoEnd;
			m_mediaPlayerCtrl.Stop();
			m_videoIndex = (m_videoIndex + 1) % m_videos.Length;
		}

		void StopTrailerVideo()
		{
			m_mediaPlayerCtrl.OnVideoFirstFrameReady -= OnVideoFirstFrameReady;
			m_mediaPlayerCtrl.OnVideoError -= OnVideoError;
			m_mediaPlayerCtrl.OnEnd -= OnVideoEnd;
			m_mediaPlayerCtrl.Stop();
			// Called directly to fade the image out, because the handler was just unsubscribed and
			// the player's own end event won't reach it.
			OnVideoEnd();
		}

		void OnVideoFirstFrameReady()
		{
			Debug.Log("LevelRecapPanel::OnVideoFirstFrameReady");
			m_videoRawImage.color = Color.white;
			// Follows the music channel's mute state, checked once when playback starts.
			m_mediaPlayerCtrl.SetVolume(AudioManager.Instance.IsChannelMuted(AudioTrack.ChannelType.Music) ? 0 : 1);
		}

		void OnVideoError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
		{
			Debug.Log("LevelRecapPanel::OnVideoError");
			Debug.Log("Error: " + errorCode.ToString());
			m_videoRawImage.color = Color.clear;
		}

		void OnVideoEnd()
		{
			Debug.Log("LevelRecapPanel::OnVideoEnd");
			m_videoRawImage.color = Color.black;
			// CrossFadeAlpha with 1 second and ignoreTimeScale true fades out even if time is
			// paused.
			m_videoRawImage.CrossFadeAlpha(0, 1, true);
		}

		private void OnReplayKitClicked()
		{
		}

		void OnReplayButtonClicked()
		{
			GameplayManager.Instance.FinishGame();
			CyteraMobile.CoreUnitySystems.AnalyticsManager.LogNavigation("result_screen", "play", "", "");
			PoolManager.Instance.ReturnAllObjectsToPools();
			PanelManager.Instance.RemoveAllPanels();
			// Loads the empty scene first and then the gameplay scene additively inside its
			// callback. The gameplay panel is added only after both loads finish.
			LoadingPanel.LoadAsync("EmptyScene", () =>
			{
				Debug.Log("Empty scene loaded");
                LoadingPanel.LoadAdditive("GameplayScene", () =>
				{
					Debug.Log("Gameplay scene loaded");
					PanelManager.Instance.AddPanel("GameplayPanel");
				});
			});
		}

		void OnStoreButtonClicked()
		{
			StorePanel.LastScreen = "results_screen";
			PanelManager.Instance.RemoveAllPanels();
			LoadManager.Instance.LoadAsync("EmptyScene");
			// Recording the store's return screen before switching lets the store know it was
			// opened from results.
			PanelManager.Instance.SwitchPanel(gameObject, "StorePanel");
			GameplayManager.Instance.FinishGame();
		}

		void OnHomeButtonClicked()
		{
			GameplayManager.Instance.FinishGame();
			CyteraMobile.CoreUnitySystems.AnalyticsManager.LogNavigation("result_screen", "home", "", "");
			PanelManager.Instance.RemoveAllPanels();
			LoadManager.Instance.LoadAsync("EmptyScene");
			PanelManager.Instance.SwitchPanel(gameObject, "TitlePanel");
		}

		void OnContinueButtonClicked()
		{
			// Repeats the offer checks so that a tap can't grant a second continue.
			if (GameplayManager.Instance.HasContinued || !AgeGateManager.IsOldEnough || !WatchAdTracker.HasAvailableAds())
			{
				return;
			}
            
			// Goes ahead if the network is verified or an ad is already cached. Otherwise it shows
			// the no-network alert and leaves the button enabled.
			if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified || F84MoPub.isRewardedVideoReady(MoPubIds.LevelFailId.Get()) == true)
			{
				// This stops repeat taps while an ad loads or plays. Only the failed-to-load and
				// failed-to-play handlers, and an ad closed before its end, re-enable it.
				m_continueButton.interactable = false;

				if (F84MoPub.isRewardedVideoReady(MoPubIds.LevelFailId.Get()) == false)
				{
					F84MoPub.requestRewardedVideo(MoPubIds.LevelFailId.Get(), false, false);
					// The loaded handler will play the ad once the request completes.
					m_moPubVideoShouldPlay = true;
				}
				else
				{
					StopTrailerVideo();
					ShowRewardVideo();
				}
			}
			else
			{
				AlertHelper.ShowNoNetworkConnectionAlert ();
			}
		}
		void HandleOnRewardedVideoLoadedEvent()
		{
            
			if (m_moPubVideoShouldPlay == true)
			{
				StopTrailerVideo();
                
				ShowRewardVideo();
                
				// Cleared so that a later preload finishing can't trigger another ad.
				m_moPubVideoShouldPlay = false;
			}
		}
        
		void ShowRewardVideo()
		{
			CyteraMobile.CoreUnitySystems.AnalyticsManager.LogAd("rewarded_video", "Ad Colony/Level Fail", "", "offer_accepted", "");
			// Reset so that a reward from an earlier ad can't carry over into this one.
			m_rewardReceived = false;
            
			F84MoPub.showRewardedVideo(MoPubIds.LevelFailId.Get());
		}
        
        
		void HandleOnRewardedVideoCompletedEvent(string adId, int amount)
		{
			m_rewardReceived = true;
		}

		void HandleOnRewardedVideoDidDisappearEvent()
		{         
			// Closed without completing: the button is enabled again so the player can retry, and
			// no continue is granted.
			if (!m_rewardReceived)
			{
				m_continueButton.interactable = true;
				return;
			}

			CyteraMobile.CoreUnitySystems.AnalyticsManager.LogAd("rewarded_video", "Ad Colony/Level Fail", MoPubIds.LevelFailId.Get(), "reward_received", "");

			if (OnContinueEvent != null)
			{
				OnContinueEvent();
			}
         
			// The panel is removed only after the continue listeners have run, and gameplay music
			// comes back.
			PanelManager.Instance.RemovePanel(gameObject);
            
			AudioManager.Instance.PlayMusic("gameplay_track", 1f, true, 1f);

			WatchAdTracker.SetWatchTimeNow();
			
			// Requests the next ad right away so it may be ready for a later run.
			F84MoPub.requestRewardedVideo(MoPubIds.LevelFailId.Get(), false, false);
		}
        
		void HandleOnRewardedVideoFailedEvent()
		{
			m_continueButton.interactable = true;
		}
		
		void HandleOnRewardedVideoFailedToPlayEvent()
		{
			m_continueButton.interactable = true;
		}
        
		void Update()
		{
			// The back key on the device acts like the home button.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnHomeButtonClicked();
			}
		}

		void OnApplicationPause(bool pauseStatus)
		{
			// Keeps the ad's playback in step with the app being paused and resumed.
			if (pauseStatus)
			{
				F84MoPub.pauseRewardedVideo();
			}
			else
			{
				F84MoPub.resumeRewardedVideo();
			}
		}
	}
}
