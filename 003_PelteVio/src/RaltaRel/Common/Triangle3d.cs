using System;

namespace RaltaRel.Common
{
    [Serializable]
    public class Triangle3d
    {
        public Point3d P1;
        public Point3d P2;
        public Point3d P3;

        public Triangle3d() { }

        public Triangle3d(Point3d p1, Point3d p2, Point3d p3)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        public Point3d[] Points { get { return new Point3d[] { P1, P2, P3 }; } }

        /// <summary>
        /// Unit normal by the right-hand rule over P1, P2, P3; zero for a degenerate triangle.
        /// </summary>
        public Vector3d Normal { get { return Vector3d.Cross(P2 - P1, P3 - P1).normalized; } }

        public override string ToString() { return "Triangle3d:" + P1 + P2 + P3; }
    }
}
