using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    public static class CastToolkit
    {
        /// <summary>
        /// True when the infinite line meets the polygon, inside it or on its sides. A line lying
        /// in the polygon's plane, or parallel to it, does not count.
        /// </summary>
        public static bool Line3dCast(Polygon3d polygon, Line3d line)
        {
            if (polygon == null || line == null || polygon.Points.Count < 3)
                return false;
            Point3d? hit = PlaneToolkit.LineIntersection(Polygon3dToolkit.GetPlane3d(polygon), line);
            if (!hit.HasValue)
                return false;
            Point3d p = PlaneToolkit.ProjectPointOnPlane(Polygon3dToolkit.GetPlane3d(polygon), hit.Value);
            return Polygon3dToolkit.IsPointProductIn(polygon, p) || Polygon3dToolkit.IsPointOnSide(polygon, p);
        }
    }
}
