using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// 2D segment from Start to End (P1 and P2 are the same two points).
    /// </summary>
    [Serializable]
    public class LineSegment2d
    {
        public Point2d Start;
        public Point2d End;

        public LineSegment2d() { }

        public LineSegment2d(Point2d start, Point2d end)
        {
            Start = start;
            End = end;
        }

        public Point2d P1 { get { return Start; } set { Start = value; } }
        public Point2d P2 { get { return End; } set { End = value; } }
        public Line2d Line { get { return new Line2d(Start, End); } }

        /// <summary>
        /// Distance from p to the nearest point of the segment.
        /// </summary>
        public double DistanceOfPoint(Point2d p)
        {
            Vector2d d = End - Start;
            double l2 = Vector2d.Dot(d, d);
            double t = l2 > 0 ? Math.Max(0, Math.Min(1, Vector2d.Dot(p - Start, d) / l2)) : 0;
            return Point2d.DistanceOf(p, Start + d * t);
        }

        public bool IsPointOn(Point2d p, double deviation = config.deviation_point_online)
        {
            return DistanceOfPoint(p) < deviation;
        }

        public override string ToString() { return "LineSegment2d:" + Start + End; }
    }
}
