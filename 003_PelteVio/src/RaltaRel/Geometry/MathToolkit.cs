using System;
using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// Line, segment and plane primitives that the toolkits build on.
    /// </summary>
    public static class MathToolkit
    {
        /// <summary>
        /// Crossing point of two lines given by a point and a direction. False when they are
        /// parallel or skew (farther apart than config.deviation_point_online).
        /// </summary>
        public static bool LineLineIntersection(out Vector3d intersection, Vector3d linePoint1, Vector3d lineVec1, Vector3d linePoint2, Vector3d lineVec2)
        {
            intersection = Vector3d.zero;
            Vector3d lineVec3 = linePoint2 - linePoint1;
            Vector3d cross12 = Vector3d.Cross(lineVec1, lineVec2);
            if (cross12.Norm <= 1e-12 * lineVec1.Norm * lineVec2.Norm)
                return false;
            // Distance between the two lines along their common normal.
            if (Math.Abs(Vector3d.Dot(lineVec3, cross12.normalized)) >= config.deviation_point_online)
                return false;
            double s = Vector3d.Dot(Vector3d.Cross(lineVec3, lineVec2), cross12) / Vector3d.Dot(cross12, cross12);
            intersection = linePoint1 + lineVec1 * s;
            return true;
        }

        /// <summary>
        /// Closest points of two infinite lines; false (and zero points) when they are parallel.
        /// </summary>
        public static bool ClosestPointsOnTwoLines(out Vector3d closestPointLine1, out Vector3d closestPointLine2, Vector3d linePoint1, Vector3d lineVec1, Vector3d linePoint2, Vector3d lineVec2)
        {
            closestPointLine1 = Vector3d.zero;
            closestPointLine2 = Vector3d.zero;
            double a = Vector3d.Dot(lineVec1, lineVec1);
            double b = Vector3d.Dot(lineVec1, lineVec2);
            double e = Vector3d.Dot(lineVec2, lineVec2);
            double d = a * e - b * b;
            if (Vector3d.Cross(lineVec1, lineVec2).Norm <= 1e-12 * Math.Sqrt(a * e))
                return false;
            Vector3d r = linePoint1 - linePoint2;
            double c = Vector3d.Dot(lineVec1, r);
            double f = Vector3d.Dot(lineVec2, r);
            double s = (b * f - c * e) / d;
            double t = (a * f - c * b) / d;
            closestPointLine1 = linePoint1 + lineVec1 * s;
            closestPointLine2 = linePoint2 + lineVec2 * t;
            return true;
        }

        public static bool ClosestPointsOnTwoLines(out Vector3d closestPointLine1, out Vector3d closestPointLine2, Line3d line1, Line3d line2)
        {
            return ClosestPointsOnTwoLines(out closestPointLine1, out closestPointLine2, line1.P0, line1.Direction, line2.P0, line2.Direction);
        }

        /// <summary>
        /// Closest points of the supporting lines of two segments, accepted only when both fall
        /// within their segments (within config.deviation_point_online); false for parallel segments.
        /// </summary>
        public static bool ClosestPointsOnTwoLineSegments(out Vector3d closestPointLine1, out Vector3d closestPointLine2, LineSegment3d line1, LineSegment3d line2)
        {
            if (!ClosestPointsOnTwoLines(out closestPointLine1, out closestPointLine2, line1.Start, line1.End - line1.Start, line2.Start, line2.End - line2.Start))
                return false;
            return line1.IsPointOn(closestPointLine1, config.deviation_point_online) && line2.IsPointOn(closestPointLine2, config.deviation_point_online);
        }

        /// <summary>
        /// Signed distance of point from the plane: positive on the side the normal points to.
        /// </summary>
        public static double SignedDistancePlanePoint(Vector3d planeNormal, Vector3d planePoint, Vector3d point)
        {
            return Vector3d.Dot(planeNormal.normalized, point - planePoint);
        }

        public static Point3d ProjectPointOnPlane(Vector3d planeNormal, Vector3d planePoint, Vector3d point)
        {
            Vector3d n = planeNormal.normalized;
            return point - n * Vector3d.Dot(n, point - planePoint);
        }
    }
}
