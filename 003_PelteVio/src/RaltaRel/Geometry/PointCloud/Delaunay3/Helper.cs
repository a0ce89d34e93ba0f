using RaltaRel.Common;

namespace RaltaRel.Geometry.PointCloud.Delaunay3
{
    public static class Helper
    {
        /// <summary>
        /// Delaunay triangles over the points' convex hull, through the Delaunay2 triangulator;
        /// every corner is one of the given points.
        /// </summary>
        public static Triangle2d[] BuildingTriangle2d(Point2d[] points)
        {
            return DelaunayToolkit.BuildingTriangle2d_D2(points);
        }
    }
}
