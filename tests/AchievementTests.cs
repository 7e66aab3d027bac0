/*
 * Checks how achievements are set up and reported. Run passes the three init actions to an
 * InitManager and records their events, and Service then returns the AchievementManager they
 * registered. Stored results are read back by building a fresh Achievement with the same
 * identifier and taking its reported and acknowledged transaction values. Each test starts on
 * Android, which gives the Google Play manager, and LinuxPlayer gives the default one.
 */
using System.Collections.Generic;
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Glendale;
using Cytera.MobileNetwork;
using UnityEngine;
using Xunit;

public class AchievementTests : CaptureTest
{
	private const string FIRST_FLIGHT = "GOOGLE_FIRST_FLIGHT_ACHIEVEMENT_ID";
	private const string HONEY_COLLECTOR = "GOOGLE_HONEY_COLLECTOR_ACHIEVEMENT_ID";

	/// <summary>
	/// The actions are passed in the reverse of the start order that the first test expects, so
	/// those events show the manager ordering them by dependency.
	/// </summary>
	private static List<string> SetUp()
	{
		return Run(new InitActionAchievementManager(), new InitActionGooglePlayGameServices(), new InitActionEnvironmentManager());
	}

	/// <summary>
	/// A new Achievement with the same identifier reads back what reporting stored. The pair is the
	/// reported value, then the acknowledged value, and a one-shot achievement is expected to give
	/// -1 for both.
	/// </summary>
	private static int[] Transactions(string identifier)
	{
		Achievement stored = new Achievement("stored", identifier);
		return new[] { stored.TransactionReported.CurrentValue, stored.TransactionAcknowledged.CurrentValue };
	}

	[Fact]
	public void GooglePlayManagerIsSetUpAfterItsDependencyWithTheSkusAchievements()
	{
		List<string> events = SetUp();

		Assert.Equal(new[] { "Start InitActionEnvironmentManager", "Start InitActionGooglePlayGameServices", "Start InitActionAchievementManager" }, events.FindAll(e => e.StartsWith("Start")));
		AchievementManager manager = Service.Get<AchievementManager>();
		Assert.IsType<GooglePlayGameServicesAchievementManager>(manager);
		Assert.IsNotType<IncrementalAchievement>(manager.GetAchievementFromIdentifier(FIRST_FLIGHT));
		Assert.Equal(100, Assert.IsType<IncrementalAchievement>(manager.GetAchievementFromIdentifier(HONEY_COLLECTOR)).TotalValue);

		// Running the set-up again on LinuxPlayer replaces the Google Play manager with the
		// default one.
		Application.platform = RuntimePlatform.LinuxPlayer;
		SetUp();
		Assert.IsType<DefaultAchievementManager>(Service.Get<AchievementManager>());
	}

	[Fact]
	public void DefaultManagerAcknowledgesAtOnceAndANewAchievementReadsItBack()
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		SetUp();
		AchievementManager manager = Service.Get<AchievementManager>();
		manager.GetAchievementFromIdentifier(FIRST_FLIGHT).ReportAchievement();
		((IncrementalAchievement)manager.GetAchievementFromIdentifier(HONEY_COLLECTOR)).ReportAchievement(40);

		// The incremental report of 40 is stored as both reported and acknowledged, with no
		// service involved.
		Assert.Equal(new[] { -1, -1 }, Transactions(FIRST_FLIGHT));
		Assert.Equal(new[] { 40, 40 }, Transactions(HONEY_COLLECTOR));
	}

	[Fact]
	public void GooglePlayManagerSendsWhenSignedInAndIsAcknowledgedByTheService()
	{
		SetUp();
		AchievementManager manager = Service.Get<AchievementManager>();
		GooglePlayGameServicesManager service = Service.Get<GooglePlayGameServicesManager>();
		IncrementalAchievement honey = (IncrementalAchievement)manager.GetAchievementFromIdentifier(HONEY_COLLECTOR);

		honey.ReportAchievement(10);
		// Before sign-in, nothing is acknowledged, so the stored acknowledgement is null.
		Assert.Null(new Achievement("stored", HONEY_COLLECTOR).TransactionAcknowledged);

		// The first call signs in without showing the window. Only the second call logs that
		// achievements are shown.
		manager.ShowAchievementWindow();
		Assert.True(service.IsSignedIn());
		Assert.DoesNotContain("Log: Google Play Games shows achievements", m_debug);
		manager.ShowAchievementWindow();
		Assert.Contains("Log: Google Play Games shows achievements", m_debug);

		manager.GetAchievementFromIdentifier(FIRST_FLIGHT).ReportAchievement();
		honey.ReportAchievement(30);
		Assert.Equal(new[] { -1, -1 }, Transactions(FIRST_FLIGHT));
		Assert.Equal(new[] { 30, 30 }, Transactions(HONEY_COLLECTOR));

		// After an explicit sign-out, AttemptAutoSignIn leaves the player signed out.
		service.SignOut();
		manager.AttemptAutoSignIn();
		Assert.False(service.IsSignedIn());
	}
}
