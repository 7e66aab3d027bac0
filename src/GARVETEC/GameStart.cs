/*
 * Start loads the configuration once and shares it through Service, then runs six init actions
 * through InitManager, with dispatcher listeners logging start-up progress. After that it loads
 * saved state, parses the strings for LocaleString, and starts Facebook and the rewarded-video
 * ads.
 */
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Glendale;
using Cytera.MobileNetwork;
using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// The game's start: the component of the first scene that sets the start-up going.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
		private const string STRINGS_PATH = "Strings/";

		private void Start()
		{
			Configurator configurator = new Configurator();
			configurator.Init(false);
			Service.Set<Configurator>(configurator);

			InitManager initManager = new InitManager(new EventDispatcher());
			// Listeners go in before Process, which raises InitStartEvent at once.
			initManager.EventDispatcher.AddListener<InitStartEvent>(OnInitStart);
			initManager.EventDispatcher.AddListener<InitActionCompleteEvent>(OnInitActionComplete);
			initManager.EventDispatcher.AddListener<InitCompleteEvent>(OnInitComplete);
			initManager.AddInitAction(new InitActionEnvironmentManager());
			initManager.AddInitAction(new InitActionHockeyApp());
			initManager.AddInitAction(new InitActionKochava());
			initManager.AddInitAction(new InitActionGooglePlayGameServices());
			initManager.AddInitAction(new InitActionAchievementManager());
			initManager.AddInitAction(new InitActionLocalNotificationPlugin());
			// Runs every action to its end before returning, so the lines below see start-up
			// complete.
			initManager.Process();

			GameStateManager.Instance.Load();
			// With the default locale this parses "Strings/en-us".
			Strings.Parse(STRINGS_PATH + GameStateManager.Instance.LocaleString);
			F84Facebook.Instance.Init();
			new GameObject("F84MoPub").AddComponent<F84MoPub>();
			F84MoPub.initializeRewardedVideo();
		}

		private bool OnInitStart(InitStartEvent evt)
		{
			Cytera.LaunchPadFramework.Logger.LogInfo(this, "Start-up: " + evt.numActions + " init actions");
			return false;
		}

		private bool OnInitActionComplete(InitActionCompleteEvent evt)
		{
			Cytera.LaunchPadFramework.Logger.LogInfo(this, "Start-up: " + evt.initAction.GetType().Name + " done");
			return false;
		}

		private bool OnInitComplete(InitCompleteEvent evt)
		{
			Cytera.LaunchPadFramework.Logger.LogInfo(this, "Start-up complete");
			// True drops this listener after its one event; the other two return false and keep
			// listening.
			return true;
		}
	}
}
