/*
 * Models an infinite line by two stored points; ProjectPoint drops a perpendicular onto it, and
 * the distance and on-line tests measure to that foot.
 */
using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// Infinite 3D line through P0 and P1; built from two points or from a point and a direction.
    /// </summary>
    [Serializable]
    public class Line3d
    {
        public Point3d P0;
        public Point3d P1;

        public Line3d() { }

        public Line3d(Point3d p0, Point3d p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public Line3d(Point3d point, Vector3d direction)
        {
            P0 = point;
            P1 = point + direction;
        }

        public Vector3d Direction { get { return P1 - P0; } }

        public Point3d ProjectPoint(Point3d p)
        {
            Vector3d d = Direction;
            double l2 = Vector3d.Dot(d, d);
            // The projection parameter is dot(p − P0, d) / |d|²: for P0 (0,0,0), P1 (2,0,0) and p
            // (1,1,0) it is 2 / 4 = 0.5, giving (1,0,0). When P0 equals P1 the line is a single
            // point and P0 is returned, so the distance becomes a point-to-point distance.
            return l2 > 0 ? P0 + d * (Vector3d.Dot(p - P0, d) / l2) : P0;
        }

        public double DistanceOfPoint(Point3d p) { return Point3d.DistanceOf(p, ProjectPoint(p)); }

        public bool IsPointOn(Point3d p, double deviation = config.deviation_point_online)
        {
            return DistanceOfPoint(p) < deviation;
        }

        public override string ToString() { return "Line3d:" + P0 + P1; }
    }
}
