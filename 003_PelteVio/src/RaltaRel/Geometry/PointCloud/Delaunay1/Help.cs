using RaltaRel.Common;

namespace RaltaRel.Geometry.PointCloud.Delaunay1
{
    public static class Help
    {
        /// <summary>
        /// Delaunay triangles over the points' convex hull, through the Delaunay2 triangulator.
        /// </summary>
        public static Triangle2d[] BuildingTriangle2d(Point2d[] points)
        {
            return DelaunayToolkit.BuildingTriangle2d_D2(points);
        }
    }
}
