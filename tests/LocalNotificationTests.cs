/*
 * Tests LocalNotificationPlugin scheduling and click reporting. The Android variant forwards calls
 * to Java, recorded as strings in AndroidJavaObject.Calls; the base class on other platforms only
 * keeps its own records. Delays are moved into a 7:00–23:00 window of the local day. A
 * clicked-notification id stored in PlayerPrefs is raised through NotificationReadEvent at init
 * and on resume. The constructor clears the call record and subscribes m_read.
 */
using System;
using System.Collections.Generic;
using Cytera.MobileNetwork;
using UnityEngine;
using Xunit;

public class LocalNotificationTests : CaptureTest
{
	/// <summary>
	/// Every recorded Java call string begins with this class path.
	/// </summary>
	private const string JAVA_CLASS = "com.cytera.glendale.plugins.LocalNotificationPlugin.";
	private readonly List<int> m_read = new List<int>();

	public LocalNotificationTests()
	{
		AndroidJavaObject.Calls.Clear();
		LocalNotificationPlugin.NotificationReadEvent += m_read.Add;
	}

	[Fact]
	public void AndroidPluginSchedulesInTheWindowCancelsUpdatesAndRaisesClicks()
	{
		// An id stored before init is raised as soon as the plugin initializes.
		PlayerPrefs.SetInt(LocalNotificationPlugin.LOCAL_PUSH_NOTE_CLICKED_KEY, 42);
		Run(new InitActionLocalNotificationPlugin());
		LocalNotificationPlugin plugin = Service.Get<LocalNotificationPlugin>();
		Assert.IsType<LocalNotificationPluginAndroid>(plugin);
		Assert.Equal(new[] { 42 }, m_read);

		plugin.scheduleLocalNotification(7, 20 * 3600, "Come back", "Play");
		string call = AndroidJavaObject.Calls[AndroidJavaObject.Calls.Count - 1];
		Assert.StartsWith(JAVA_CLASS + "scheduleLocalNotification(7, ", call);
		// The second comma-separated argument is the delay in seconds. Adding it to now must land
		// inside the window, whatever the requested 72000 seconds would give.
		TimeSpan scheduled = DateTime.Now.AddSeconds(int.Parse(call.Split(", ")[1])).TimeOfDay;
		Assert.InRange(scheduled, new TimeSpan(7, 0, 0), new TimeSpan(23, 0, 0));
		Assert.True(plugin.HasFutureScheduledLocalNotification(7));

		plugin.cancelLocalNotification(7);
		Assert.False(plugin.HasFutureScheduledLocalNotification(7));
		// An update records a cancel followed by a new schedule.
		plugin.updateLocalNotification(7, 600, "Come back", "Play");
		Assert.True(plugin.HasFutureScheduledLocalNotification(7));
		// Splitting on "(7," strips the arguments of schedule calls; cancelLocalNotification(7)
		// has no such text, so it stays whole.
		Assert.Equal(new[] { "getInstance()", "scheduleLocalNotification", "cancelLocalNotification(7)", "cancelLocalNotification(7)", "scheduleLocalNotification" },
			AndroidJavaObject.Calls.ConvertAll(c => c.Substring(JAVA_CLASS.Length).Split("(7,")[0]));

		Engine.Frame();
		PlayerPrefs.SetInt(LocalNotificationPlugin.LOCAL_PUSH_NOTE_CLICKED_KEY, 9);
		Engine.ApplicationPause(true);
		// Pausing does not read the stored id; resuming raises 9.
		Assert.Equal(new[] { 42 }, m_read);
		Engine.ApplicationPause(false);
		Assert.Equal(new[] { 42, 9 }, m_read);
	}

	[Fact]
	public void BasePluginKeepsTheRecordsAloneOnOtherPlatforms()
	{
		// On Linux the base class is created and nothing reaches Java.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Run(new InitActionLocalNotificationPlugin());
		LocalNotificationPlugin plugin = Service.Get<LocalNotificationPlugin>();
		Assert.Equal(typeof(LocalNotificationPlugin), plugin.GetType());
		plugin.scheduleLocalNotification(3, 60, "Come back", "Play");
		Assert.True(plugin.HasFutureScheduledLocalNotification(3));
		Assert.Empty(AndroidJavaObject.Calls);
	}

	/// <summary>
	/// Seconds until the next occurrence of a time of day, moving to tomorrow if it has passed.
	/// Ceiling rounds a partial second up; at 22:00 a 23:30 target gives 5400.
	/// </summary>
	private static int SecondsUntil(TimeSpan timeOfDay)
	{
		DateTime target = DateTime.Today + timeOfDay;
		if (target < DateTime.Now)
		{
			target = target.AddDays(1);
		}
		return (int)Math.Ceiling((target - DateTime.Now).TotalSeconds);
	}

	[Fact]
	public void TimesOutsideTheWindowMoveToItsStartAndBoundsStay()
	{
		// Created and initialized directly, without an init action.
		LocalNotificationPlugin plugin = new GameObject("Plugin").AddComponent<LocalNotificationPlugin>();
		plugin.Initialize();
		TimeSpan seven = new TimeSpan(7, 0, 0);

		int early = SecondsUntil(new TimeSpan(3, 0, 0));
		// 3:00 is four hours before 7:00, so the delay grows by 14400 seconds; the two-second
		// slack covers the clock moving between the two calls.
		Assert.InRange(plugin.ApplyEarliestAndLatestNotificationTimes(early), early + 4 * 3600 - 2, early + 4 * 3600);
		int late = SecondsUntil(new TimeSpan(23, 30, 0));
		// 23:30 is past the window, so the delay runs on to 7:00 next day, 7.5 hours later.
		Assert.InRange(plugin.ApplyEarliestAndLatestNotificationTimes(late), late + 7 * 3600 + 1800 - 2, late + 7 * 3600 + 1800);
		int start = SecondsUntil(seven);
		// The window's bounds, 7:00 and 23:00, are left unchanged.
		Assert.Equal(start, plugin.ApplyEarliestAndLatestNotificationTimes(start));
		int end = SecondsUntil(new TimeSpan(23, 0, 0));
		Assert.Equal(end, plugin.ApplyEarliestAndLatestNotificationTimes(end));
	}
}
