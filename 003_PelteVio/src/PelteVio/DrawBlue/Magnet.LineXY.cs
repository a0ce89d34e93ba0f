using UnityEngine;

namespace PelteVio.DrawBlue
{
	// Magnet's line helpers that its callers use and the tree lacks (written from the callers in Magnet.cs):
	// the point of a wall's line at a given x (or y), for a point snapped both to a corner's x (or y) and to
	// the wall.
	public static partial class Magnet
	{
		/// <summary>The point of the line through p0 and p1 whose x is x; false when the line is vertical
		/// (no single such point).</summary>
		private static bool GetPointLineX(float x, Vector2 p0, Vector2 p1, out Vector2 result)
		{
			result = Vector2.zero;
			if (Mathf.Approximately(p0.x, p1.x))
				return false;
			float t = (x - p0.x) / (p1.x - p0.x);
			result = new Vector2(x, p0.y + t * (p1.y - p0.y));
			return true;
		}

		/// <summary>The point of the line through p0 and p1 whose y is y; false when the line is horizontal.</summary>
		private static bool GetPointLineY(float y, Vector2 p0, Vector2 p1, out Vector2 result)
		{
			result = Vector2.zero;
			if (Mathf.Approximately(p0.y, p1.y))
				return false;
			float t = (y - p0.y) / (p1.y - p0.y);
			result = new Vector2(p0.x + t * (p1.x - p0.x), y);
			return true;
		}
	}
}
