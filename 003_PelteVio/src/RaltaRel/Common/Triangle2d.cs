/*
 * Holds three 2D corners with no order or orientation rule; Points copies them into a new array on
 * every call, so editing that array leaves the triangle unchanged.
 */
using System;

namespace RaltaRel.Common
{
    [Serializable]
    public class Triangle2d
    {
        public Point2d P1;
        public Point2d P2;
        public Point2d P3;

        public Triangle2d() { }

        public Triangle2d(Point2d p1, Point2d p2, Point2d p3)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        public Point2d[] Points { get { return new Point2d[] { P1, P2, P3 }; } }

        public override string ToString() { return "Triangle2d:" + P1 + P2 + P3; }
    }
}
