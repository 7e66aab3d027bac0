/*
 * Static geometry helpers that find the closest point on a segment and its squared distance,
 * clamping to the endpoints and using only dot products, with no square root.
 */
using UnityEngine;


namespace GARVETEC
{
	public class F84Math
	{
		public static Vector3 ClosestPointOnSegment(Vector3 point, Vector3 segmentStart, Vector3 segmentEnd)
		{
			var line = (segmentEnd - segmentStart);
			// t is the unnormalized projection; comparing it to the squared length before dividing
			// handles both ends, and a zero-length segment returns segmentStart.
			var t = Vector3.Dot(point - segmentStart, line);
			
			if (t <= 0)
				return segmentStart;
			
			var d = Vector3.Dot(line, line);
			
			if (t >= d)
				return segmentEnd;
			
			t = t/d;
			return segmentStart + t * line;
		}
		
		public static float SquareDistanceFromPointToSegment(Vector3 point, Vector3 segmentStart, Vector3 segmentEnd)
		{
			var line = (segmentEnd - segmentStart);
			var pointToStart = point - segmentStart;
			var pointToEnd = point - segmentEnd;  
			var dist = Vector3.Dot(pointToStart, line);
			
			if (dist <= 0) 
			{
				return Vector3.Dot(pointToStart, pointToStart);
			}
			
			var d = Vector3.Dot(line, line);
			
			
			if (dist >= d) 
			{
				return Vector3.Dot(pointToEnd, pointToEnd);
			}
			
			// Squared distance to the start minus the squared projected length dist²/d; e.g.
			// a=(0,0,0), b=(2,0,0), p=(1,1,0) gives 2 - 4/4 = 1.
			return Vector3.Dot(pointToStart, pointToStart) - dist * dist / d;
		}

	}
}
