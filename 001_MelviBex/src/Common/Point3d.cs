using System;

namespace MelviBex.Common
{
    /// <summary>
    /// A position in space. Two points are equal when their coordinates are equal, so a point can key a
    /// dictionary of vertices.
    /// </summary>
    [Serializable]
    public class Point3d
    {
        public double X;
        public double Y;
        public double Z;

        public Point3d(double x = 0, double y = 0, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3d operator -(Point3d p1, Point3d p2) => new Vector3d(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static implicit operator Vector3d(Point3d p) => new Vector3d(p.X, p.Y, p.Z);
        public static explicit operator Point3d(Vector3d v) => new Point3d(v.X, v.Y, v.Z);

        public override bool Equals(object obj) => obj is Point3d p && X == p.X && Y == p.Y && Z == p.Z;
        public override int GetHashCode() => (X, Y, Z).GetHashCode();
        public override string ToString() => "(" + X + ", " + Y + ", " + Z + ")";
    }
}
