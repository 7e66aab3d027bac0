/*
 * Tests string lookup from the shipped resource and the components that adapt Text to the current
 * locale. LocalizedText sets and capitalizes text, TextLineSpacingChange sets line spacing for
 * listed locales, and TextPercentChange scales font size for listed locales. Each component gets
 * its fields through Engine.SetField before its GameObject is activated.
 */
using GARVETEC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : GameTest
{
	/// <summary>
	/// By these tests, capitalization 2 gives lower case and 1 gives upper case.
	/// </summary>
	private static Text Localized(string stringId, int capitalization)
	{
		GameObject gameObject;
		LocalizedText localized = Build<LocalizedText>("Label", out gameObject);
		Engine.SetField(localized, "m_stringId", stringId);
		Engine.SetField(localized, "m_capitalization", capitalization);
		gameObject.SetActive(true);
		return gameObject.GetComponent<Text>();
	}

	[Fact]
	public void StringsComeFromTheShippedResourceAndLocalizedTextCapitalizes()
	{
		Assert.Equal("%N m", Strings.Get("DISTANCE_TEXT"));
		// A missing key yields an empty string.
		Assert.Equal(string.Empty, Strings.Get("NO_SUCH_KEY"));

		Text lower = Localized("NO_NETWORK_CONNECTION_TITLE", 2);
		Assert.Equal("no connection", lower.text);
		Assert.Equal(1f, lower.lineSpacing);

		GameStateManager.Instance.LocaleString = "zh-TW";
		Text upper = Localized("NO_NETWORK_CONNECTION_TITLE", 1);
		Assert.Equal("NO CONNECTION", upper.text);
		// The zh-TW locale gets line spacing 1.2 where the default is 1.
		Assert.Equal(1.2f, upper.lineSpacing, 4);
	}

	[Fact]
	public void LineSpacingAndFontSizeChangeForAListedLocale()
	{
		GameStateManager.Instance.LocaleString = "ko-kr";
		GameObject gameObject;
		TextLineSpacingChange spacing = Build<TextLineSpacingChange>("Title", out gameObject);
		Engine.SetField(spacing, "m_pairs", LocalePairs(typeof(TextLineSpacingChange), "m_lineSpacing", 1.5f, "ja-jp", "ko-kr"));
		TextPercentChange percent = gameObject.AddComponent<TextPercentChange>();
		Engine.SetField(percent, "m_pairs", LocalePairs(typeof(TextPercentChange), "m_percent", 0.85f, "ko-kr"));
		Text text = gameObject.GetComponent<Text>();
		text.fontSize = 30;
		gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(1.5f, text.lineSpacing);
		// 30 × 0.85 = 25.5 gives 25, so the scaled size is truncated.
		Assert.Equal(25, text.fontSize);

		GameStateManager.Instance.LocaleString = "en-us";
		TextPercentChange other = new GameObject("Other").AddComponent<TextPercentChange>();
		Engine.SetField(other, "m_pairs", LocalePairs(typeof(TextPercentChange), "m_percent", 0.85f, "ko-kr"));
		other.GetComponent<Text>().fontSize = 30;
		Engine.Frame();
		// en-us is not listed, so the size stays at 30.
		Assert.Equal(30, other.GetComponent<Text>().fontSize);
	}
}
