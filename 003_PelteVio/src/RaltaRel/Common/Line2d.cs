using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// Infinite 2D line through P0 and P1. "Left" is the side of (dy, -dx) for the direction
    /// (dx, dy): the side that SingleWall.GetLeftNomel (up x run) faces once plan y becomes 3D z.
    /// </summary>
    [Serializable]
    public class Line2d
    {
        public Point2d P0;
        public Point2d P1;

        public Line2d() { }

        public Line2d(Point2d p0, Point2d p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public static Line2d FromPoints(Point2d p0, Point2d p1) { return new Line2d(p0, p1); }

        public Vector2d Direction { get { return P1 - P0; } }

        public Vector2d Normal_Left
        {
            get
            {
                Vector2d d = Direction;
                return new Vector2d(d.y, -d.x);
            }
        }

        public Vector2d Normal_Right { get { return -Normal_Left; } }

        /// <summary>
        /// Crossing point of the two lines, or null when they are parallel within
        /// config.deviation_angle (collinear lines included).
        /// </summary>
        public Point2d? GetIntersectionWith(Line2d other)
        {
            Vector2d d1 = Direction, d2 = other.Direction;
            double denom = Vector2d.Cross(d1, d2);
            if (Math.Abs(denom) <= d1.Norm * d2.Norm * Math.Sin(config.deviation_angle))
                return null;
            double t = Vector2d.Cross(other.P0 - P0, d2) / denom;
            return P0 + d1 * t;
        }

        public bool IsPointInLeft(Point2d p) { return Vector2d.Dot(p - P0, Normal_Left) > 0; }

        /// <summary>
        /// Angle between the two lines in degrees, 0 to 90 (lines have no direction).
        /// </summary>
        public double GetAngleBetweenLines(Line2d other)
        {
            double a = Vector2d.Angle(Direction, other.Direction);
            return a > 90 ? 180 - a : a;
        }

        public override string ToString() { return "Line2d:" + P0 + P1; }
    }
}
