/*
 * Tests the framework Logger: configuration from a nested "values" dictionary, priority filtering,
 * message format and output to both consoles. It also covers counted suppression and per-type
 * rules parsed by the private ParseTypesToLog, reached through reflection. Further tests cover the
 * framework Assert's warnings and pause, and the MiniJson extension round trip.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using Logger = Cytera.LaunchPadFramework.Logger;
using LPAssert = Cytera.LaunchPadFramework.Utility.Assert.Assert;
using Flags = Cytera.LaunchPadFramework.Logger.PriorityFlags;

public class LoggerTests : CaptureTest
{
	/// <summary>
	/// Leaves out PrioritiesToLogCSV when priorities is null, so the logger keeps its default
	/// priorities.
	/// </summary>
	private static Logger Configure(string priorities)
	{
		Dictionary<string, object> values = new Dictionary<string, object>
		{
			{ "WriteToDeviceConsole", true }, { "WriteToUnityConsole", true }, { "ShowTimeStamp", false },
			{ "ShowObjectAsString", true }
		};
		if (priorities != null)
		{
			values["PrioritiesToLogCSV"] = priorities;
		}
		Logger logger = new Logger();
		logger.Configure(new Dictionary<string, object> { { "values", values } });
		return logger;
	}

	[Fact]
	public void LoggerFiltersFormatsAndWritesToBothConsoles()
	{
		Configure("WARNING, FATAL");
		Logger.LogWarning(new StringBuilder("bee"), "careful");
		Logger.LogInfo(this, "filtered out");
		Logger.Instance.LoggerDelegate(this, "broke", LogType.Exception);

		// Lines read "[PRIORITY][context type] message context"; the info line is filtered out,
		// and LogType.Exception is logged as FATAL.
		Assert.Equal(new[] { "[WARNING][System.Text.StringBuilder] careful bee", "[FATAL][LoggerTests] broke LoggerTests" }, m_console.ToString().Trim().Split(System.Environment.NewLine));
		// The debug output writes FATAL as Error.
		Assert.Equal(new[] { "Warning: [WARNING][System.Text.StringBuilder] careful bee", "Error: [FATAL][LoggerTests] broke LoggerTests" }, m_debug);
	}

	[Fact]
	public void SuppressionHoldsUntilEveryPushIsPoppedAndExtraPopsDoNotCount()
	{
		Configure("WARNING");
		// Popping when nothing is pushed is ignored, so the later single push still hides output
		// until its pop.
		Logger.PushLoggingSupression();
		Logger.PopLoggingSupression();
		Logger.PopLoggingSupression();
		Logger.PushLoggingSupression();
		Logger.LogWarning(null, "hidden");
		Assert.Empty(m_debug);
		Logger.PopLoggingSupression();
		Logger.LogWarning(null, "shown");
		// A null context drops the type bracket but keeps the trailing space.
		Assert.Equal(new[] { "Warning: [WARNING] shown " }, m_debug);
	}

	[Fact]
	public void TypeExclusionNullAndNoneEntries()
	{
		Logger logger = Configure(null);
		MethodInfo parse = typeof(Logger).GetMethod("ParseTypesToLog", BindingFlags.Instance | BindingFlags.NonPublic);
		// Rules: StringBuilder logs WARNING and FATAL, then FATAL is excluded for it. Null
		// contexts log INFO. An unknown type name is ignored.
		parse.Invoke(logger, new object[] { "System.Text.StringBuilder:WARNING, FATAL" });
		parse.Invoke(logger, new object[] { "!System.Text.StringBuilder:FATAL" });
		parse.Invoke(logger, new object[] { "NULL:INFO" });
		parse.Invoke(logger, new object[] { "Not.A.Type:FATAL" });

		Assert.True(logger.ShouldLogMessage(Flags.WARNING, new StringBuilder()));
		Assert.False(logger.ShouldLogMessage(Flags.FATAL, new StringBuilder()));
		// A string has no rule, so nothing is logged for it.
		Assert.False(logger.ShouldLogMessage(Flags.WARNING, "a string"));
		Assert.True(logger.ShouldLogMessage(Flags.INFO, null));
		Assert.False(logger.ShouldLogMessage(Flags.WARNING, null));

		parse.Invoke(logger, new object[] { "!NULL:INFO" });
		Assert.False(logger.ShouldLogMessage(Flags.INFO, null));

		// NONE clears every rule.
		parse.Invoke(logger, new object[] { "NONE" });
		Assert.False(logger.ShouldLogMessage(Flags.WARNING, new StringBuilder()));
	}

	[Fact]
	public void EditorAssertWarnsAndPausesAndThrowOnlyWarns()
	{
		Configure("WARNING");
		LPAssert.That(true, "fine");
		Assert.False(Engine.Paused);
		// Throw writes a logger warning and a plain warning without pausing; a failed That writes
		// both and pauses.
		LPAssert.Throw("thrown");
		Assert.False(Engine.Paused);
		LPAssert.That(false, "broken");
		Assert.True(Engine.Paused);
		Assert.Equal(new[] { "Warning: [WARNING][Cytera.LaunchPadFramework.Utility.Assert.Assert] thrown Cytera.LaunchPadFramework.Utility.Assert.Assert",
			"Warning: thrown", "Warning: [WARNING][Cytera.LaunchPadFramework.Utility.Assert.Assert] broken Cytera.LaunchPadFramework.Utility.Assert.Assert", "Warning: broken" }, m_debug);
	}

	[Fact]
	public void MiniJsonExtensionsRoundTrip()
	{
		Hashtable table = new Hashtable { { "name", "bee" }, { "count", 3 }, { "tags", new ArrayList { "a", true } } };
		Hashtable back = table.toJson().hashtableFromJson();
		Assert.Equal("bee", back["name"]);
		// Numbers come back as double.
		Assert.Equal(3.0, back["count"]);
		Assert.Equal(new ArrayList { "a", true }, back["tags"]);
		Assert.Equal("x", new Dictionary<string, string> { { "k", "x" } }.toJson().hashtableFromJson()["k"]);
		Assert.Equal(2, "[1, \"two\"]".arrayListFromJson().Count);
		// An array text parsed as a hashtable gives null.
		Assert.Null("[1]".hashtableFromJson());
	}
}
