using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// Wraps MoPub Android calls behind static methods and re-raises its callbacks as static
	/// Actions game code can subscribe to.
	/// </summary>
	public class F84MoPub : MonoBehaviour
	{
		/// <summary>
		/// Reads the age afresh from a new AgeGateManager on every access. Any age up to and
		/// including 3, zero or negative too, gives 1. Age 8 gives 3, and 30 gives 8.
		/// </summary>
		public static int GetUserAgeBucket
		{
			get 
			{
				AgeGateManager ageGateManager = new AgeGateManager();
				int age = ageGateManager.GetUsersAge();
				
				if (age <= 3)
					//UNDER3
					return 1;
				else if (age <= 6)	 
					//3-6
					return 2;
				else if (age <= 9)
					//7-9 
					return 3;
				else if (age <= 12)
					//10-12
					return 4;
				else if (age <= 15)
					//13-15
					return 5;
				else if (age <= 17)
					//16-17
					return 6;
				else if (age <= 24)  
					//18-24
					return 7;
				else if (age <= 34) 
					//25-34
					return 8;
				else if (age <= 44)
					//35-44
					return 9;
				else if (age <= 54)
					//45-54
					return 10;						
				else if (age <= 64)
					//55-64
					return 11;
				else if (age >= 65)
					//65PLUS
					return 12;	
				
				else
					return 0;
				
			}
		}
		
		
		
		public static System.Action OnInterstitialLoadedEvent;
	    public static System.Action OnInterstitialFailedToLoadEvent;
		public static System.Action OnInterstitialDismissedEvent;
		
		public static System.Action OnRewardedVideoLoadedEvent;
		public static System.Action OnRewardedVideoFailedToLoadEvent;
		public static System.Action OnRewardedVideoFailedToPlayEvent;
		public static System.Action<string,int> OnRewardedVideoCompletedEvent;
		public static System.Action OnRewardedVideoDidDisappearEvent;

		
		public F84MoPub()
		{
		}
		
		void Awake()
		{
			// Keeps the object, and with it the event subscriptions below, alive across scene
			// loads.
			DontDestroyOnLoad( this );
			
			this.gameObject.name = "MoPubAndroidManager";
			
			// The manager component is added first, and its static events are then wired to the
			// private forwarders below.
			this.gameObject.AddComponent<MoPubAndroidManager>();
			
			//Interstitial related events
			MoPubAndroidManager.onInterstitialLoadedEvent+= onIntersititalLoadedEvent;
			MoPubAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
			MoPubAndroidManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
			
			//Rewarded video  related events
		    MoPubAndroidManager.onRewardedVideoLoadSuccessEvent += onRewardedVideoLoadSuccessEvent;
			MoPubAndroidManager.onRewardedVideoLoadFailureEvent += onRewardedVideoLoadFailureEvent;
			MoPubAndroidManager.onRewardedVideoPlaybackErrorEvent += onRewardedVideoPlaybackErrorEvent;
			MoPubAndroidManager.onRewardedVideoCompletedEvent += onRewardedVideoCompletedEvent;
			MoPubAndroidManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;

		}
		
		
		
		
		/// <summary>
	    /// Requests an interstitial ad from MoPub.
	    /// </summary>
	    /// <param name="adId">Ad identifier.</param>
	    public static void requestInterstitialAd(string adId, string keywords="")
	    {
	        // Only an exact empty string selects the plain request. A null keywords value takes
	        // the keywords path.
	        if (keywords != string.Empty)
	            MoPubAndroid.requestInterstitalAdWithKeywords(adId, keywords);
	        else
	            MoPubAndroid.requestInterstitalAd(adId);
	    }
	    
	    /// <summary>
	    /// Shows an interstitial ad in the app.
	    /// </summary>
	    /// <param name="adId">Ad identifier.</param>
	    public static void showInterstitialAd(string adId)
	    {
	    	// Check isInterstitalAdReady for the same adId first to know whether an ad is loaded.
	    	MoPubAndroid.showInterstitalAd(adId);
	    }
	    
		/// <summary>
	    /// Returns true if an interstitial ad is ready.
	    /// </summary>
	    /// <returns><c>true</c>, if interstital ad is ready, <c>false</c> otherwise.</returns>
	    /// <param name="adId">Ad identifier.</param>
	    public static bool isInterstitalAdReady(string adId)
	    {
	        return MoPubAndroid.isInterstitalAdReady(adId);
	    }
		
		
		
		
		
		/// <summary>
	    /// Optional method you can use to let MoPub SDK prepare video players ahead of time
	    /// to speed up the first ad load.
	    /// </summary>
	    public static void initializeRewardedVideo()
	    {
	        MoPubAndroid.initializeRewardedVideo();
	    }
		
		/// <summary>
	    /// Pause any currently playing rewarded video.
	    /// </summary>
	    public static void pauseRewardedVideo()
	    {
	        MoPubAndroid.pauseRewardedVideo();
	    }

	    /// <summary>
	    /// Resumes the rewarded video.
	    /// </summary>
	    public static void resumeRewardedVideo()
	    {
	        MoPubAndroid.resumeRewardedVideo();
	    }
		
		/// <summary>
	    /// Requests a rewarded video from MoPub.
	    /// </summary>
	    /// <param name="adId">Ad identifier.</param>
	    /// <param name="showPrePopup">If set to <c>true</c> show pre popup.</param>
	    /// <param name="showPostPopup">If set to <c>true</c> show post popup.</param>
	    public static void requestRewardedVideo(string adId, bool showPrePopup=false, bool showPostPopup=false)
	    {
	        // The popup flags are passed through unchanged to MoPubAndroid.
	        MoPubAndroid.requestRewardedVideo(adId, showPrePopup, showPostPopup);
		}

	    
		/// <summary>
	    /// Request to show a rewarded video in the app if available.
	    /// </summary>
	    public static void showRewardedVideo(string adId)
	    {

	        MoPubAndroid.showRewardedVideo(adId);
		}
		
		
		/// <summary>
	    /// Determines if a rewarded video is ready.
	    /// </summary>
	    /// <returns><c>true</c>, if rewarded video is ready, <c>false</c> otherwise.</returns>
	    public static bool isRewardedVideoReady(string adId)
	    {
	        return MoPubAndroid.isRewardedVideoReady(adId);
		}
		
		
		
		
		
		void onIntersititalLoadedEvent()
		{
			// Every forwarder checks for null first, so a MoPub callback with no game subscriber
			// is ignored.
			if (OnInterstitialLoadedEvent != null)
				OnInterstitialLoadedEvent();
		}
		
		
		void onInterstitialFailedEvent()
		{
			if (OnInterstitialFailedToLoadEvent != null)
				OnInterstitialFailedToLoadEvent();

		}
		
		void onInterstitialDismissedEvent()
		{
			if (OnInterstitialDismissedEvent != null)
				OnInterstitialDismissedEvent();

		}


		
		
		void onRewardedVideoLoadSuccessEvent()
		{
			if (OnRewardedVideoLoadedEvent != null)
				OnRewardedVideoLoadedEvent();

		}
		void onRewardedVideoLoadFailureEvent()
		{
			if (OnRewardedVideoFailedToLoadEvent != null)
				OnRewardedVideoFailedToLoadEvent();

		}
		
		
		void onRewardedVideoPlaybackErrorEvent()
		{
			if (OnRewardedVideoFailedToPlayEvent != null)
				OnRewardedVideoFailedToPlayEvent();

		}
		
		
		/// <summary>
		/// The ad id and reward amount are forwarded exactly as MoPub reports them.
		/// </summary>
		void onRewardedVideoCompletedEvent(string adId,int amount)
		{
			if (OnRewardedVideoCompletedEvent != null)
				OnRewardedVideoCompletedEvent(adId, amount);

		}
		
		void onRewardedVideoClosedEvent()
		{
			if (OnRewardedVideoDidDisappearEvent != null)
				OnRewardedVideoDidDisappearEvent();

		}
		
		
		
	}
}
