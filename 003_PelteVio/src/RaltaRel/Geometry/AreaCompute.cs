using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    public static class AreaCompute
    {
        /// <summary>
        /// Area of a planar polygon (simple, convex or not), whatever its orientation.
        /// </summary>
        public static double ComputePolygonArea(Polygon3d polygon)
        {
            Vector3d n = Vector3d.zero;
            var ps = polygon.Points;
            for (int i = 0, j = ps.Count - 1; i < ps.Count; j = i, i++)
                n += Vector3d.Cross(ps[j], ps[i]);
            return n.Norm / 2;
        }
    }
}
