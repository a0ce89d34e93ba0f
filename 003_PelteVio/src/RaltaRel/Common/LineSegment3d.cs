using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// 3D segment from Start to End.
    /// </summary>
    [Serializable]
    public class LineSegment3d
    {
        public Point3d Start;
        public Point3d End;

        public LineSegment3d() { }

        public LineSegment3d(Point3d start, Point3d end)
        {
            Start = start;
            End = end;
        }

        public Line3d Line { get { return new Line3d(Start, End); } }
        public Point3d Center { get { return (Start + End) / 2; } }

        /// <summary>
        /// Nearest point of the segment to p (the foot of the perpendicular, clamped to the ends).
        /// </summary>
        public Point3d ProjectPointOnLineSegment(Point3d p)
        {
            Vector3d d = End - Start;
            double l2 = Vector3d.Dot(d, d);
            double t = l2 > 0 ? Math.Max(0, Math.Min(1, Vector3d.Dot(p - Start, d) / l2)) : 0;
            return Start + d * t;
        }

        public double DistanceOfPoint(Point3d p) { return Point3d.DistanceOf(p, ProjectPointOnLineSegment(p)); }

        public bool IsPointOn(Point3d p, double deviation = config.deviation_point_online)
        {
            return DistanceOfPoint(p) < deviation;
        }

        /// <summary>
        /// True when the foot of the perpendicular from p falls between Start and End, i.e. p is
        /// beside the segment rather than beyond one of its ends.
        /// </summary>
        public bool IsPointInLeftOrRight(Point3d p)
        {
            Vector3d d = End - Start;
            double l2 = Vector3d.Dot(d, d);
            if (l2 <= 0) return false;
            double t = Vector3d.Dot(p - Start, d) / l2;
            return t >= 0 && t <= 1;
        }

        public override string ToString() { return "LineSegment3d:" + Start + End; }
    }
}
