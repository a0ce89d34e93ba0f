/*
 * Double-precision 2D position with coordinate arithmetic and Euclidean distance. Its exact ==,
 * Equals and GetHashCode agree, so points work as dictionary keys, and implicit conversions to and
 * from Vector2d let either type stand in for the other.
 */
using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Double-precision 2D point with exact equality (tolerance tests go through DistanceTo).
    /// Point - Point gives a Vector2d, Point +/- Vector a Point.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Point2d : IEquatable<Point2d>
    {
        [DataMember] public double x;
        [DataMember] public double y;

        public Point2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }

        public static Point2d zero { get { return new Point2d(0, 0); } }

        public double DistanceTo(Point2d p) { return DistanceOf(this, p); }

        /// <summary>
        /// Euclidean distance; for example (0,0) to (3,4) gives sqrt(9 + 16) = 5.
        /// </summary>
        public static double DistanceOf(Point2d a, Point2d b)
        {
            double dx = a.x - b.x, dy = a.y - b.y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public static Point2d operator +(Point2d a, Point2d b) { return new Point2d(a.x + b.x, a.y + b.y); }
        public static Point2d operator +(Point2d a, Vector2d b) { return new Point2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator -(Point2d a, Point2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Point2d operator -(Point2d a, Vector2d b) { return new Point2d(a.x - b.x, a.y - b.y); }
        public static Point2d operator -(Point2d a) { return new Point2d(-a.x, -a.y); }
        public static Point2d operator *(Point2d a, double d) { return new Point2d(a.x * d, a.y * d); }
        public static Point2d operator *(double d, Point2d a) { return new Point2d(a.x * d, a.y * d); }
        public static Point2d operator /(Point2d a, double d) { return new Point2d(a.x / d, a.y / d); }
        /// <summary>
        /// Exact comparison with no tolerance: 0.0 equals -0.0, and a point with a NaN coordinate
        /// is unequal even to itself.
        /// </summary>
        public static bool operator ==(Point2d a, Point2d b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Point2d a, Point2d b) { return !(a == b); }

        /// <summary>
        /// Both directions are implicit, so a Vector2d is accepted wherever a Point2d is expected,
        /// and the reverse.
        /// </summary>
        public static implicit operator Vector2d(Point2d p) { return new Vector2d(p.x, p.y); }
        public static implicit operator Point2d(Vector2d v) { return new Point2d(v.x, v.y); }

        public bool Equals(Point2d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Point2d && this == (Point2d)obj; }
        /// <summary>
        /// Adding 0.0 turns -0.0 into +0.0, so points that == calls equal also hash alike.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x + 0.0, y + 0.0); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }
}
