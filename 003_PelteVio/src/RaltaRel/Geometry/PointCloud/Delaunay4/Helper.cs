using System.Collections.Generic;
using System.Linq;
using RaltaRel.Common;

namespace RaltaRel.Geometry.PointCloud.Delaunay4
{
    public static class Helper
    {
        /// <summary>
        /// Delaunay triangles over the points' convex hull, through the Delaunay2 triangulator.
        /// </summary>
        public static Triangle2d[] BuildingTriangle2d(HashSet<Point2d> points)
        {
            return DelaunayToolkit.BuildingTriangle2d_D2(points.ToArray());
        }
    }
}
