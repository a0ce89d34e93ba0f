using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Double-precision 3D point. Equality is exact, so points can key a HashSet or Dictionary;
    /// tolerance tests go through DistanceTo. Point - Point gives a Vector3d, Point +/- Vector a Point.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Point3d : IEquatable<Point3d>
    {
        [DataMember] public double x;
        [DataMember] public double y;
        [DataMember] public double z;

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }

        public static Point3d zero { get { return new Point3d(0, 0, 0); } }

        /// <summary>
        /// Swaps y and z in place: plan coordinates (x, y, 0) become (x, 0, y) with y as the up
        /// axis, and back.
        /// </summary>
        public void ConvertYZ()
        {
            double t = y;
            y = z;
            z = t;
        }

        public double DistanceTo(Point3d p) { return DistanceOf(this, p); }

        public static double DistanceOf(Point3d a, Point3d b)
        {
            double dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Point3d operator +(Point3d a, Point3d b) { return new Point3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Point3d operator +(Point3d a, Vector3d b) { return new Point3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Point3d operator -(Point3d a, Vector3d b) { return new Point3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Point3d operator -(Point3d a) { return new Point3d(-a.x, -a.y, -a.z); }
        public static Point3d operator *(Point3d a, double d) { return new Point3d(a.x * d, a.y * d, a.z * d); }
        public static Point3d operator *(double d, Point3d a) { return new Point3d(a.x * d, a.y * d, a.z * d); }
        public static Point3d operator /(Point3d a, double d) { return new Point3d(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Point3d a, Point3d b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }

        public static implicit operator Vector3d(Point3d p) { return new Vector3d(p.x, p.y, p.z); }
        public static implicit operator Point3d(Vector3d v) { return new Point3d(v.x, v.y, v.z); }
        /// <summary>
        /// Drops z: a point mapped into a plane's 2D frame keeps its x and y.
        /// </summary>
        public static implicit operator Point2d(Point3d p) { return new Point2d(p.x, p.y); }
        public static implicit operator Point3d(Point2d p) { return new Point3d(p.x, p.y, 0); }
        public static explicit operator Vector2d(Point3d p) { return new Vector2d(p.x, p.y); }

        public bool Equals(Point3d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Point3d && this == (Point3d)obj; }
        public override int GetHashCode() { return HashCode.Combine(x + 0.0, y + 0.0, z + 0.0); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }
}
