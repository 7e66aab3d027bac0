/*
 * Drives SampleGPGSGameController through its immediate-mode screen. Engine.Drawn lists the drawn
 * controls as "Kind:label". A click sets the button and advances a frame, and Log reads the first
 * text area. The test follows sign-in, each achievement and leaderboard call, sign-out and log
 * clearing.
 */
using UnityEngine;
using Xunit;

public class SampleGPGSTests : CaptureTest
{
	private static string Log()
	{
		// Takes the first drawn TextArea and strips its "TextArea:" prefix.
		return Engine.Drawn.Find(d => d.StartsWith("TextArea:")).Substring("TextArea:".Length);
	}

	private static void Click(string button)
	{
		Engine.ClickedButton = button;
		Engine.Frame();
	}

	[Fact]
	public void TestScreenDrivesTheManagerAndLogsEachCallback()
	{
		new GameObject("Sample").AddComponent<SampleGPGSGameController>();
		Engine.Frame();
		Assert.Contains("Button:User Initiated Sign In", Engine.Drawn);
		// Achievement buttons appear only after signing in.
		Assert.DoesNotContain("Button:Unlock Achievement", Engine.Drawn);

		Click("User Initiated Sign In");
		Engine.Frame();
		Assert.Contains("Button:Unlock Achievement", Engine.Drawn);
		Click("Unlock Achievement");
		Click("Increment Achievement");
		// The typed "12a3" becomes 123 steps, so non-digits are dropped.
		Engine.TypedText[0] = "12a3";
		Click("Set Steps for Incremental Achievement");
		Click("Get All MetaData");
		Click("Submit Score");
		Click("Sign Out");
		Engine.Frame();

		// The final empty entry comes from the log ending with a newline.
		Assert.Equal(new[] {
			"Signing in and resetting initial prompt cancellation attempts...", "Sign In Succeeded!",
			"Unlocking Achievement...", "Unlocked Achievement: CgkI8OLNyusSEAIQCw",
			"Incrementing Achievement...", "Achievement Incremented: CgkI8OLNyusSEAIQBw",
			"Setting Steps for Incremental Achievement...", "Achievement Steps Set: CgkI8OLNyusSEAIQBw currentValue: 123",
			"Getting All Metadata...", "AchievementMetaDataReceived, size : 2", "    CgkI8OLNyusSEAIQBw", "    CgkI8OLNyusSEAIQCw",
			"Submitting Score of 1000000 to leaderboard: CgkI0day8MAPEAIQAA...",
			"Submit Score Succeeded, leaderBoardId: CgkI0day8MAPEAIQAA newBest: True rawScore: 1000000 formated score: 1,000,000",
			"Signing out, keeping record of this, you should not be able to auto sign in again...", "" }, Log().Split('\n'));
		// After signing out, the sign-in button is shown again.
		Assert.Contains("Button:User Initiated Sign In", Engine.Drawn);

		Click("Clear Log");
		Engine.Frame();
		// Clear Log leaves the text area empty.
		Assert.Equal(string.Empty, Log());
	}
}
