/*
 * Double-precision 3D vector with the usual products, an unsigned angle, a tolerance-based
 * parallel test and a random generator shared across threads; arithmetic builds new values and
 * equality is exact. It also mixes with Point3d in + and −, and converts explicitly to and from
 * the 2D types by dropping or zeroing z.
 */
using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Double-precision 3D vector. Converts implicitly to and from Point3d; only x, y, z are serialised.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Vector3d : IEquatable<Vector3d>
    {
        [DataMember] public double x;
        [DataMember] public double y;
        [DataMember] public double z;

        public Vector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }

        public static Vector3d zero { get { return new Vector3d(0, 0, 0); } }
        /// <summary>
        /// The axes follow a y-up frame: up is +y, right is +x and forward is +z.
        /// </summary>
        public static Vector3d up { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d down { get { return new Vector3d(0, -1, 0); } }
        public static Vector3d right { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d forward { get { return new Vector3d(0, 0, 1); } }

        public double Norm { get { return Math.Sqrt(x * x + y * y + z * z); } }

        /// <summary>
        /// Unit vector in the same direction; the zero vector stays zero.
        /// </summary>
        public Vector3d normalized
        {
            get
            {
                double n = Norm;
                return n > 0 ? new Vector3d(x / n, y / n, z / n) : zero;
            }
        }

        public static double Dot(Vector3d a, Vector3d b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3d Cross(Vector3d a, Vector3d b)
        {
            // Right-handed: (1,0,0) × (0,1,0) gives (0,0,1), so right × up = forward; swapping the
            // operands negates the result.
            return new Vector3d(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3d CrossProduct(Vector3d a, Vector3d b) { return Cross(a, b); }

        /// <summary>
        /// Angle between the two vectors in degrees, 0 to 180; 0 if either is zero.
        /// </summary>
        public static double Angle(Vector3d a, Vector3d b)
        {
            double n = a.Norm * b.Norm;
            if (n <= 0) return 0;
            // Rounding can push the cosine slightly past ±1, where Math.Acos returns NaN, so it is
            // clamped first; for (1,0,0) and (1,1,0) the cosine is 1 / √2 ≈ 0.707, giving 45
            // degrees.
            double c = Math.Max(-1, Math.Min(1, Dot(a, b) / n));
            return Math.Acos(c) * 180 / Math.PI;
        }

        /// <summary>
        /// Same or opposite direction, within config.deviation_angle (radians). A zero vector is
        /// parallel to everything.
        /// </summary>
        public static bool IsParallel(Vector3d a, Vector3d b)
        {
            double n = a.Norm * b.Norm;
            if (n <= 0) return true;
            // |a × b| equals |a||b| sin θ, so the ratio is sin θ; since sin θ = sin(180° − θ),
            // nearly opposite vectors pass as well as nearly equal ones.
            return Cross(a, b).Norm / n < Math.Sin(config.deviation_angle);
        }

        /// <summary>
        /// True when the angle between the vectors is below 90 degrees.
        /// </summary>
        public static bool IsSimilarDirection(Vector3d a, Vector3d b) { return Dot(a, b) > 0; }

        /// <summary>
        /// One Random is shared by all callers, and System.Random is not thread-safe, so every use
        /// holds a lock on it.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// A random non-zero vector whose components lie in [-1, 1].
        /// </summary>
        public static Vector3d CreateRandom()
        {
            lock (random)
            {
                while (true)
                {
                    var v = new Vector3d(random.NextDouble() * 2 - 1, random.NextDouble() * 2 - 1, random.NextDouble() * 2 - 1);
                    // NextDouble lies in [0, 1), so each component lies in [-1, 1); vectors of
                    // length 1e-3 or less are drawn again, so the result is never zero or nearly
                    // zero.
                    if (v.Norm > 1e-3) return v;
                }
            }
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3d operator +(Vector3d a, Point3d b) { return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3d operator -(Vector3d a, Point3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3d operator -(Vector3d a) { return new Vector3d(-a.x, -a.y, -a.z); }
        public static Vector3d operator *(Vector3d a, double d) { return new Vector3d(a.x * d, a.y * d, a.z * d); }
        public static Vector3d operator *(double d, Vector3d a) { return new Vector3d(a.x * d, a.y * d, a.z * d); }
        public static Vector3d operator /(Vector3d a, double d) { return new Vector3d(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3d a, Vector3d b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3d a, Vector3d b) { return !(a == b); }

        /// <summary>
        /// Drops z; the reverse casts set z to 0, so a round trip through 2D loses z.
        /// </summary>
        public static explicit operator Vector2d(Vector3d v) { return new Vector2d(v.x, v.y); }
        public static explicit operator Vector3d(Vector2d v) { return new Vector3d(v.x, v.y, 0); }
        public static explicit operator Vector3d(Point2d p) { return new Vector3d(p.x, p.y, 0); }

        public bool Equals(Vector3d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3d && this == (Vector3d)obj; }
        /// <summary>
        /// Adding 0.0 maps -0.0 to +0.0, so the hash agrees with ==.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x + 0.0, y + 0.0, z + 0.0); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }
}
