/*
 * Checks small helpers under EngineTest's en-US culture and Android platform: number formatting,
 * choosing a phone or tablet ad unit from the screen, the closest point on a segment and its
 * square distance, and a spline through six points.
 */
using Cytera.LaunchPadFramework.Utility;
using GARVETEC;
using UnityEngine;
using Xunit;

public class HelpersTests : EngineTest
{
	[Fact]
	public void FormatsFractionsWithTwoDecimalsAndWholesWithNone()
	{
		Assert.Equal("3.50", StringHelper.GetFloatAsFormattedString(3.5f));
		// A whole number gets no decimals but does get the en-US thousands separator.
		Assert.Equal("1,234", StringHelper.GetFloatAsFormattedString(1234f));
	}

	[Fact]
	public void MoPubIdPicksPhoneOrTabletByScreenSize()
	{
		Screen.height = 1920;
		Screen.dpi = 420;
		// Only the screen height and dpi differ between the two cases. The ANDROID ids follow from
		// the EngineTest platform.
		Assert.Equal("LEVEL_FAIL_ANDROID_PHONE_AD_UNIT_ID", MoPubIds.LevelFailId.Get());
		Screen.height = 2400;
		Screen.dpi = 400;
		Assert.Equal("LEVEL_FAIL_ANDROID_TABLET_AD_UNIT_ID", MoPubIds.LevelFailId.Get());
	}

	[Fact]
	public void ClosestPointAndSquareDistanceClampToTheSegment()
	{
		Vector3 start = new Vector3(0, 0, 0), end = new Vector3(4, 0, 0);
		Assert.Equal(new Vector3(1, 0, 0), F84Math.ClosestPointOnSegment(new Vector3(1, 2, 0), start, end));
		Assert.Equal(start, F84Math.ClosestPointOnSegment(new Vector3(-3, 1, 0), start, end));
		Assert.Equal(end, F84Math.ClosestPointOnSegment(new Vector3(9, 1, 0), start, end));
		// (1,2,0) projects to (1,0,0), so the square distance is 2 squared, 4. (-3,1,0) clamps to
		// the start, giving 9+1=10. (9,1,0) clamps to the end, giving 25+1=26.
		Assert.Equal(4f, F84Math.SquareDistanceFromPointToSegment(new Vector3(1, 2, 0), start, end));
		Assert.Equal(10f, F84Math.SquareDistanceFromPointToSegment(new Vector3(-3, 1, 0), start, end));
		Assert.Equal(26f, F84Math.SquareDistanceFromPointToSegment(new Vector3(9, 1, 0), start, end));
	}

	[Fact]
	public void SplineRunsThroughTheInnerPoints()
	{
		Vector3[] points = new Vector3[6];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new Vector3(i, i * i, 0);
		}
		Spline spline = new Spline(ref points);
		// With six points, the spline runs from the second point, at 0, to the fifth, at 1. At 0.5
		// it gives (2.5, 6.25), which lies on y = x squared like the points.
		Assert.Equal(points[1], spline.Interpolate(0f));
		Assert.Equal(points[4], spline.Interpolate(1f));
		Vector3 middle = spline.Interpolate(0.5f);
		Assert.Equal(2.5f, middle.x, 4);
		Assert.Equal(6.25f, middle.y, 4);
	}
}
