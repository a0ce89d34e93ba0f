using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// Plane through Position with the given Normal (not necessarily of unit length).
    /// </summary>
    [Serializable]
    public class Plane3d
    {
        public Point3d Position;
        public Vector3d Normal;

        public Plane3d() { }

        public Plane3d(Point3d position, Vector3d normal)
        {
            Position = position;
            Normal = normal;
        }

        /// <summary>
        /// Plane fitted to a set of (nearly) coplanar points: through their centroid, normal from
        /// the widest triangle the points span, facing as the first three points wind. Fewer than
        /// three distinct or all collinear points throw.
        /// </summary>
        public static Plane3d CreateByPoints(params Point3d[] points)
        {
            if (points == null || points.Length < 3)
                throw new ArgumentException("至少需要三个点");
            Vector3d c = Vector3d.zero;
            foreach (var p in points)
                c += p;
            c /= points.Length;
            Point3d a = points[0], b = a;
            foreach (var p in points)
                if (p.DistanceTo(a) > b.DistanceTo(a)) b = p;
            Vector3d n = Vector3d.zero;
            foreach (var p in points)
            {
                Vector3d t = Vector3d.Cross(b - a, p - a);
                if (t.Norm > n.Norm) n = t;
            }
            if (n.Norm <= 0)
                throw new ArgumentException("点共线, 无法确定平面");
            // Face the way the first three points wind, so a triangle's corners listed first keep
            // its own normal.
            if (Vector3d.Dot(n, Vector3d.Cross(points[1] - points[0], points[2] - points[0])) < 0)
                n = -n;
            return new Plane3d(c, n.normalized);
        }

        public override string ToString() { return "Plane3d:" + Position + Normal; }
    }
}
