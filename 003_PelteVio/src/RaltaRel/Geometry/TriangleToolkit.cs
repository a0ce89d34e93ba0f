/*
 * Extension methods for 2D and 3D triangles: sides, vertex averages, an interior point, conversion
 * to Polygon3d, a validity check and point tests. Most 3D point tests wrap the triangle in a
 * Polygon3d and reuse the Polygon3dToolkit routines, so they share its flattening and tolerances.
 * CreateBack and CreateOffset build new triangles rather than changing the input.
 */
using RaltaRel.Common;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.Geometry
{
    public static class TriangleToolkit
    {
        /// <summary>
        /// 获取三角形包含的所有线
        /// </summary>
        /// <param name="triangle"></param>
        /// <returns></returns>
        public static LineSegment2d[] GetAllSide(this Triangle2d triangle)
        {
            List<LineSegment2d> lines = new List<LineSegment2d>();
            // Sides come back as P1→P2, P2→P3 and P1→P3. The last one starts at P1, not P3, so the
            // three do not form a head-to-tail loop.
            LineSegment2d line1 = new LineSegment2d(triangle.P1, triangle.P2);
            LineSegment2d line2 = new LineSegment2d(triangle.P2, triangle.P3);
            LineSegment2d line3 = new LineSegment2d(triangle.P1, triangle.P3);
            lines.Add(line1);
            lines.Add(line2);
            lines.Add(line3);
            return lines.ToArray();
        }
        public static LineSegment3d[] GetAllSide(this Triangle3d triangle)
        {
            List<LineSegment3d> lines = new List<LineSegment3d>();
            // Same side order as the 2D version, with the third side again running from P1 to P3.
            LineSegment3d line1 = new LineSegment3d(triangle.P1, triangle.P2);
            LineSegment3d line2 = new LineSegment3d(triangle.P2, triangle.P3);
            LineSegment3d line3 = new LineSegment3d(triangle.P1, triangle.P3);
            lines.Add(line1);
            lines.Add(line2);
            lines.Add(line3);
            return lines.ToArray();
        }

        public static Point2d GetCentreOfGravity(this Triangle2d tri)
        {
            // Sum of the three vertices divided by 3; for (0,0),(3,0),(0,3) the result is (1,1).
            Point2d ave = tri.P1 + tri.P2 + tri.P3;
            ave /= 3;
            return ave;
        }

        public static Point3d GetCentreOfGravity(this Triangle3d tri)
        {
            Vector3d ave = tri.P1 + tri.P2 + tri.P3;
            ave /= 3;
            return ave;
        }

        /// <summary>
        /// 转换为3d多边边形
        /// </summary>
        /// <param name="tri"></param>
        /// <returns></returns>
        public static Polygon3d ToPolygon3d(this Triangle3d tri)
        {
            return new Polygon3d(new Point3d[] { tri.P1, tri.P2, tri.P3 });
        }

        public static Point2d GetOnePointInCloud(this Triangle2d tri)
        {
            // Goes halfway from P3 to the midpoint of P1P2, which equals P1/4 + P2/4 + P3/2. All
            // weights are positive, so the point lies strictly inside any non-degenerate triangle;
            // for (0,0),(4,0),(0,4) the midpoint is (2,0) and the result (1,2).
            Point2d tempCenter = (Point2d)((tri.P1 + tri.P2) / 2);
            Point2d pointInCloud = tri.P3 + (tempCenter - tri.P3) / 2;
            return pointInCloud;
        }

        public static Point3d GetOnePointInCloud(this Triangle3d tri)
        {
            Point3d tempCenter = (Point3d)((tri.P1 + tri.P2) / 2);
            Point3d pointInCloud = tri.P3 + (tempCenter - tri.P3) / 2;
            return pointInCloud;
        }

        public static Polygon3d[] ToPolygon3ds(this Triangle3d[] tris)
        {
            // A null array returns an empty array rather than throwing.
            if (tris == null)
                return new Polygon3d[] { };

            List<Polygon3d> re = new List<Polygon3d>();
            foreach (var i in tris)
            {
                re.Add(new Polygon3d(new Point3d[] { i.P1, i.P2, i.P3 }));
            }
            return re.ToArray();
        }

        /// <summary>
        /// 是否为三角形。判断的时候需要考虑3个点重合的问题
        /// </summary>
        /// <param name="tri"></param>
        /// <returns></returns>
        public static bool IsTriangle(this Triangle3d tri)
        {
            // Three distinct points are required first, then strict triangle inequalities reject
            // collinear vertices: for (0,0,0),(1,0,0),(2,0,0), AB+BC equals AC at 2 and the test
            // fails. The comparisons are exact, with no tolerance.
            if (tri.ToPolygon3d().IsPolygon3d())
            {
                double AB = Point3d.DistanceOf(tri.P1, tri.P2);
                double BC = Point3d.DistanceOf(tri.P2, tri.P3);
                double AC = Point3d.DistanceOf(tri.P1, tri.P3);
                return AB + BC > AC && AB + AC > BC && BC + AC > AB && AB - BC < AC && AB - AC < BC && BC - AC < AB;
            }
            return false;
        }

        /// <summary>
        /// 判断点是否投影在内
        /// </summary>
        /// <param name="tri"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointProductIn(this Triangle3d tri, Point3d point)
        {
            // Like the polygon version, there is no on-plane check, only the flattened containment
            // test.
            return tri.ToPolygon3d().IsPointProductIn(point);
        }

        public static bool IsPointIn(this Triangle3d tri, Point3d point)
        {
            return tri.ToPolygon3d().IsPointIn(point);
        }

        public static bool IsPointOnSide(this Triangle3d tri, Point3d point)
        {
            return tri.ToPolygon3d().IsPointOnSide(point);
        }

        /// <summary>
        /// 判断点是否在边线的端点
        /// </summary>
        /// <param name="tri"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointOnPoint(this Triangle3d tri, Point3d point, double deviation = 2e-8)
        {
            // Works like Polygon3dToolkit.IsPointOnPoint, but the caller can set the strict
            // distance limit.
            foreach (var item in tri.Points)
            {
                if (item.DistanceTo(point) < deviation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断点是否在三角形内
        /// </summary>
        /// <param name="tri"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointInOrOn(this Triangle3d tri, Point3d point)
        {
            return tri.ToPolygon3d().IsPointInOrOn(point);
        }

        public static Plane3d GetPlane3d(this Triangle3d tri)
        {
            // The plane goes through P1 with the stored Normal, not a normal recomputed from the
            // vertices.
            return new Plane3d(tri.P1, tri.Normal);
        }

        /// <summary>
        /// 创建反向三角形
        /// </summary>
        /// <param name="tri"></param>
        /// <returns></returns>
        public static Triangle3d CreateBack(this Triangle3d tri)
        {
            // Swapping P2 and P3 reverses the winding while P1 stays first; polygon triangulation
            // uses this to match a triangle to its polygon's normal.
            return new Triangle3d(tri.P1, tri.P3, tri.P2);
        }

        /// <summary>
        /// 创建一个偏移
        /// </summary>
        /// <param name="tri"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static Triangle3d CreateOffset(this Triangle3d tri, Vector3d direction)
        {
            return new Triangle3d(tri.P1 + direction, tri.P2 + direction, tri.P3 + direction);
        }
    }
}
