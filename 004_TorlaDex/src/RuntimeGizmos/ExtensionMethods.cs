using System.Collections.Generic;
using UnityEngine;

namespace RuntimeGizmos
{
	public static class ExtVector3
	{
		//The magnitude of 'vector' in 'direction'
		//EXAMPLE : I want to find out how up or down the this ball is going
		// float upMagnitude = MagnitudeInDirection(ball.rigidbody.velocity, Vector3.up, true); // positive value means it's going up; negative means it's going down
		// ball.rigidbody.velocity contains the direction and speed of the ball (returns a 3d direction)
		// MagnitudeInDirection just gathers our 3d direction (velocity) that we give it and combines it with the 3d direction (vector3.up) that we want.
		// So for example if our ball was going diagonally, than this function will return how much that diagonal is going in the 'up' world direction.
		public static float MagnitudeInDirection(Vector3 vector, Vector3 direction, bool normalizeParameters = true)
		{
			// Only direction is normalized, so the result is in vector's units. For example,
			// vector (3,4,0) with direction (0,2,0) gives 4, or 8 without normalizing. A zero
			// direction gives 0.
			if(normalizeParameters)
			direction.Normalize();
			return Vector3.Dot(vector, direction); // Dot is a product of two vectors. When normalized it returns 1 if they are the same, zero if perpendicular, and -1 if they face the opposite direction.
		}

		public static Vector3 Abs(this Vector3 vector)
		{
			return new Vector3(Mathf.Abs(vector.x), Mathf.Abs(vector.y), Mathf.Abs(vector.z));
		}

		public static bool IsParallel(Vector3 direction, Vector3 otherDirection, float precision = 0.0001f)
		{
			// The squared cross length grows with both lengths. For unit vectors, 0.0001 means the
			// sine of the angle is under 0.01. Opposite directions and zero vectors count as
			// parallel.
			return Vector3.Cross(direction, otherDirection).sqrMagnitude < precision;
		}

		public static bool IsInDirection(Vector3 direction, Vector3 otherDirection)
		{
			// Strictly positive: perpendicular or zero vectors give false.
			return Vector3.Dot(direction, otherDirection) > 0.0f;
		}
	}

	public class AxisVectors
	{
		public List<Vector3> x = new List<Vector3>();
		public List<Vector3> y = new List<Vector3>();
		public List<Vector3> z = new List<Vector3>();
		public List<Vector3> all = new List<Vector3>();

		/// <summary>
		/// Appends each list as is, so duplicates are kept.
		/// </summary>
		public void Add(AxisVectors axisVectors)
		{
			this.x.AddRange(axisVectors.x);
			this.y.AddRange(axisVectors.y);
			this.z.AddRange(axisVectors.z);
			this.all.AddRange(axisVectors.all);
		}

		public void Clear()
		{
			x.Clear();
			y.Clear();
			z.Clear();
			all.Clear();
		}
	}

	public static class ExtMathf
	{
		public static float Squared(this float value)
		{
			return value * value;
		}
	}

	public struct IntersectPoints
	{
		public Vector3 first;
		public Vector3 second;

		public IntersectPoints(Vector3 first, Vector3 second)
		{
			this.first = first;
			this.second = second;
		}
	}

	public struct Square
	{
		public Vector3 bottomLeft;
		public Vector3 bottomRight;
		public Vector3 topLeft;
		public Vector3 topRight;

		public Vector3 this[int index]
		{
			get
			{
				// Indices outside 0 to 4 return Vector3.zero instead of throwing.
				switch (index)
				{
					case 0:
						return bottomLeft;
					case 1:
						return bottomRight;
					case 2:
						return topLeft;
					case 3:
						return topRight;
					case 4:
						return bottomLeft; // Adding a repeat of the first index so you can do modulus 4 to get a specific point in the square and get the next index so easily.
				}
				return Vector3.zero;
			}
		}
	}
}
