/*
 * Evaluates a Catmull-Rom curve through an array of control points, with t from 0 to 1 covering
 * the whole curve.
 */
using UnityEngine;

namespace GARVETEC
{
	public class Spline
	{
		public Vector3[] Points;
		public int Length;

		public Spline( ref Vector3[] points )
		{
			Points = points;
			Length = points.Length;
		}

		public Vector3 Interpolate( float t )
		{
			// With n points there are n - 3 segments running from Points[1] to Points[n-2], so at
			// least 4 points are needed; with 6 points and t 0.5, cap is 3, intT 1 and p 0.5,
			// blending points 1 to 4.
			int cap = Length - 3;
			// Clamping to cap - 1 keeps t = 1 on the last segment with p = 1 instead of reading
			// past the array.
			int intT = Mathf.Min( Mathf.FloorToInt( t * cap ), cap-1);

			float p = t * cap - intT;
			Vector3 a = Points[intT], b = Points[intT+1], c = Points[intT+2], d = Points[intT+3];
			               
			return 0.5f * ( (-a + 3f * b - 3f * c + d) * (p * p * p)
			              + (2f * a - 5f * b + 4f * c - d) * (p * p)
			              + (-a + c) * p + 2f * b);
		}
	}
}
