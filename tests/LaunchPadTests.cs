/*
 * Runs the game's start-up init actions through Run and checks what they leave behind. It checks
 * the event sequence Run returns and the EnvironmentManager registered in Service. It also checks
 * the SKU and bundle id read from the BuildSettings resource, the log lines from HockeyApp and
 * Kochava set-up, the Configurator's lookups, CrossPlatformInitAction's choice of platform and
 * store, and TopologicalSorter ordering. EnvironmentManager.SKU is static, so tests that depend on
 * it run InitActionEnvironmentManager first. The Configurator in Service is shared, so any test
 * that changes it reloads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Utility;
using Cytera.MobileNetwork;
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up as the game runs it: a Configurator in Service, init actions through an InitManager.
/// </summary>
public class LaunchPadTests : CaptureTest
{
	[Fact]
	public void InitManagerRunsEachActionWithItsEvents()
	{
		// Run reports "Init" with the action count, then a Start/Complete pair for each action in
		// the order passed, then "Done".
		List<string> events = Run(new InitActionEnvironmentManager(), new InitActionHockeyApp(), new InitActionKochava());

		Assert.Equal(new[] { "Init 3", "Start InitActionEnvironmentManager", "Complete InitActionEnvironmentManager",
			"Start InitActionHockeyApp", "Complete InitActionHockeyApp", "Start InitActionKochava", "Complete InitActionKochava", "Done" }, events);
		// Application.platform is not set here, yet the Android variant is expected, so Android is
		// the platform this test setup starts with.
		Assert.IsType<EnvironmentManagerAndroid>(Service.Get<EnvironmentManager>());
	}

	[Fact]
	public void EnvironmentReadsBuildSettingsAndLogsFatalWithoutSku()
	{
		Run(new InitActionEnvironmentManager());
		Assert.Equal("Google", EnvironmentManager.SKU);
		Assert.Equal("com.example.game", EnvironmentManager.BundleIdentifier);
		Assert.DoesNotContain("SKU not set!", m_console.ToString());

		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "BuildSettings.txt");
		// Moving the resource aside simulates a missing BuildSettings file; the finally block puts
		// it back even if Run throws, so later tests still find it.
		File.Move(path, path + ".off");
		try
		{
			Run(new InitActionEnvironmentManager());
		}
		finally
		{
			File.Move(path + ".off", path);
		}
		// SKU was "Google" after the first run and is null now, so it is reset on each run rather
		// than kept.
		Assert.Null(EnvironmentManager.SKU);
		Assert.Contains("[FATAL][Cytera.LaunchPadFramework.InitActionEnvironmentManager] SKU not set!", m_console.ToString());
	}

	[Fact]
	public void HockeyAppGetsTheAppIdOfTheSkuInAnyCase()
	{
		Run(new InitActionEnvironmentManager(), new InitActionHockeyApp());
		// The SKU is "Google" while HockeyApp's settings list SKUs in another case, so the lookup
		// ignores letter case.
		Assert.Contains("Log: HockeyApp crash reporting for com.example.game as app HOCKEYAPP_GOOGLE_APP_ID", m_debug);
	}

	[Fact]
	public void KochavaIsConfiguredFromItsSettings()
	{
		Run(new InitActionKochava());
		Assert.Contains("[DEBUG][Cytera.MobileNetwork.KochavaManager] Kochava app KOCHAVA_ANDROID_APP_ID, incognito False, attribution True, currency USD", m_console.ToString());
	}

	[Fact]
	public void ADisabledSystemIsNotCreated()
	{
		// This changes the shared configurator dictionary in place.
		Service.Get<Configurator>().GetDictionaryForSystem("HockeyApp")["enabled"] = false;
		List<string> events = Run(new InitActionEnvironmentManager(), new InitActionHockeyApp());
		// Init(true) reloads the settings before any assert, so a failing assert cannot leave
		// HockeyApp disabled for later tests.
		Service.Get<Configurator>().Init(true);

		// The action still completes normally; only the system behind it is not created.
		Assert.Contains("Complete InitActionHockeyApp", events);
		Assert.DoesNotContain(m_debug, line => line.Contains("HockeyApp"));
	}

	[Fact]
	public void ConfiguratorHandsOutDictionariesListsIntsAndBools()
	{
		Configurator configurator = Service.Get<Configurator>();
		Assert.True(configurator.IsSystemEnabled("KochavaManager"));
		Assert.False(configurator.IsSystemEnabled("NoSuchSystem"));
		// An unknown system yields a null dictionary rather than an exception.
		Assert.Null(configurator.GetDictionaryForSystem("NoSuchSystem"));
		Assert.Equal(false, configurator.GetDictionaryForSystem("KochavaManager")["IncognitoMode"]);
		// JSON arrays in the settings come back as ArrayList.
		Assert.IsType<ArrayList>(configurator.GetDictionaryForSystem("HockeyApp")["SKUs"]);

		// The lowercase "google" still finds the SKU entry.
		IDictionary<string, object> sku = ConfigurationHelper.GetSKUDictionaryFromSystemDictionary(configurator.GetDictionaryForSystem("AchievementManager"), "google");
		IDictionary<string, object> achievements = (IDictionary<string, object>)sku["achievements"];
		// Comparing to int 100 shows that whole numbers are stored as int, not double.
		Assert.Equal(100, ((IDictionary<string, object>)achievements["Honey Collector"])["totalValue"]);
	}

	private class ChoiceAction : CrossPlatformInitAction
	{
		public readonly List<string> Made = new List<string>();

		public ChoiceAction() : base(false, true, null)
		{
			// Four registrations: a default, Android with AMAZON, Android with GOOGLE, and iPhone
			// for any store; each callback records which one ran.
			SetDefaultType<ArrayList>((instance, sku, settings) => Made.Add("default"));
			AddType<ArrayList>(RuntimePlatform.Android, "AMAZON", null, (instance, sku, settings) => Made.Add("amazon"));
			AddType<ArrayList>(RuntimePlatform.Android, "GOOGLE", null, (instance, sku, settings) => Made.Add("google " + sku));
			AddType<Hashtable>(RuntimePlatform.IPhonePlayer, (instance, sku, settings) => Made.Add("ios"));
		}
	}

	[Fact]
	public void CrossPlatformActionPicksPlatformAndStoreElseDefault()
	{
		Run(new InitActionEnvironmentManager());
		ChoiceAction action = new ChoiceAction();
		// The same action is run once per platform, so Made accumulates. Android with SKU "Google"
		// picks the GOOGLE entry and receives the SKU in its own case ("google Google"). iPhone
		// picks its Hashtable entry, and Linux has no entry, so the default runs. The AMAZON entry
		// is never chosen.
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer, RuntimePlatform.LinuxPlayer })
		{
			Application.platform = platform;
			Run(action);
		}
		Assert.Equal(new[] { "google Google", "ios", "default" }, action.Made);
	}

	[Fact]
	public void ADependencyRunsFirstAndAMissingOneIsNotWaitedFor()
	{
		// "a" depends on "b" and on an id no node has, and "c" depends on "a". The result b, a, c
		// shows the unknown id is skipped instead of holding "a" back.
		Assert.Equal(new[] { "b", "a", "c" }, Sort(new CompletedInitAction("a", new List<string> { "b", "missing" }), new CompletedInitAction("b", null), new CompletedInitAction("c", new List<string> { "a" })));
	}

	/// <summary>
	/// Copies the nodes into the ITopologicalNode list the sorter takes, then collects their
	/// identifiers in sorted order.
	/// </summary>
	private static IEnumerable<string> Sort(params CompletedInitAction[] nodes)
	{
		List<string> ids = new List<string>();
		foreach (var node in Cytera.LaunchPadFramework.Utility.Algorithms.TopologicalSorter.Sort(new List<Cytera.LaunchPadFramework.Utility.Algorithms.ITopologicalNode>(nodes)))
		{
			ids.Add(node.TopologicalIdentifier);
		}
		return ids;
	}
}
