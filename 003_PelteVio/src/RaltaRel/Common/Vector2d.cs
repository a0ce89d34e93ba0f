/*
 * Double-precision 2D offset with arithmetic, dot and cross products and an unsigned angle, which
 * it gets by lifting both vectors into Vector3d with z = 0; equality and hashing follow the same
 * exact rules as Point2d.
 */
using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Double-precision 2D vector. Converts implicitly to and from Point2d.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Vector2d : IEquatable<Vector2d>
    {
        [DataMember] public double x;
        [DataMember] public double y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }

        public static Vector2d zero { get { return new Vector2d(0, 0); } }

        /// <summary>
        /// Components above about 1e154 make the squares overflow, so Norm becomes infinity.
        /// </summary>
        public double Norm { get { return Math.Sqrt(x * x + y * y); } }

        public Vector2d normalized
        {
            get
            {
                double n = Norm;
                // A zero vector returns zero instead of dividing by zero into NaN components.
                return n > 0 ? new Vector2d(x / n, y / n) : zero;
            }
        }

        /// <summary>
        /// For example (1,2)·(3,4) = 3 + 8 = 11; a result of zero means the vectors are
        /// perpendicular.
        /// </summary>
        public static double Dot(Vector2d a, Vector2d b) { return a.x * b.x + a.y * b.y; }

        /// <summary>
        /// z of the 3D cross product: positive when b turns counter-clockwise from a.
        /// </summary>
        public static double Cross(Vector2d a, Vector2d b) { return a.x * b.y - a.y * b.x; }

        /// <summary>
        /// Angle between the two vectors in degrees, 0 to 180.
        /// </summary>
        public static double Angle(Vector2d a, Vector2d b)
        {
            // Casting sets z to 0, so Vector3d.Angle gives the unsigned angle and returns 0 when
            // either vector is zero; (1,0) against (0,1) gives 90.
            return Vector3d.Angle((Vector3d)a, (Vector3d)b);
        }

        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        /// <summary>
        /// The left operand decides the result type: Vector + Point gives a Vector here, while
        /// Point + Vector uses Point2d's operator and gives a Point.
        /// </summary>
        public static Vector2d operator +(Vector2d a, Point2d b) { return new Vector2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator -(Vector2d a, Point2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Vector2d operator -(Vector2d a) { return new Vector2d(-a.x, -a.y); }
        public static Vector2d operator *(Vector2d a, double d) { return new Vector2d(a.x * d, a.y * d); }
        public static Vector2d operator *(double d, Vector2d a) { return new Vector2d(a.x * d, a.y * d); }
        public static Vector2d operator /(Vector2d a, double d) { return new Vector2d(a.x / d, a.y / d); }
        public static bool operator ==(Vector2d a, Vector2d b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2d a, Vector2d b) { return !(a == b); }

        public bool Equals(Vector2d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector2d && this == (Vector2d)obj; }
        /// <summary>
        /// Adding 0.0 maps -0.0 to +0.0, so vectors that are equal under == share a hash.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x + 0.0, y + 0.0); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }
}
