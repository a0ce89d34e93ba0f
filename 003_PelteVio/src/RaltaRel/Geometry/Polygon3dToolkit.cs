/*
 * Extension methods that measure, test, flatten, triangulate and transform planar 3D polygons.
 * Most tests work by flattening: GetPlane3d takes the plane through the first point with the
 * stored Normal, GetAdjointMatrix4x4 builds a look-at matrix toward that plane, and
 * GetAdjointPolygon2d projects every vertex onto the plane and maps it to 2D. The Polygon2dToolkit
 * routines then do the containment, convexity or triangulation work. Triangulation carries a
 * 2D-to-3D point dictionary so its results come back as the original 3D vertices. Point tests use
 * fixed tolerances: 2e-8 for plane and vertex distance, 2e-5 for edges.
 */
using RaltaRel.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.Geometry
{
    public static class Polygon3dToolkit
    {
        /// <summary>
        /// 获取多边形的中心点
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static Point3d GetCentreOfGravity(this Polygon3d polygon)
        {
            // Averages the vertices rather than taking the area centroid, so a repeated vertex
            // pulls the result toward itself; the square (0,0,0),(2,0,0),(2,2,0),(0,2,0) gives
            // (1,1,0).
            Vector3d re = Vector3d.zero;
            foreach (var item in polygon.Points)
            {
                re += item;
            }
            re /= polygon.Points.Count;
            return re;
        }

        /// <summary>
        /// 获取3dpolygon包含的所有线
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static LineSegment3d[] GetAllSide(this Polygon3d polygon)
        {
            // A null polygon yields an empty array instead of throwing, which also lets the array
            // overload pass over null entries.
            if (polygon == null)
                return new LineSegment3d[] { };
            List<LineSegment3d> tempRe = new List<LineSegment3d>();
            // Starting from the last index makes the first segment the closing edge: for points
            // A,B,C the result is (A,C),(B,A),(C,B). There is one segment per point, and a single
            // point gives one zero-length segment.
            int prePointIndex = polygon.Points.Count - 1;
            for (int i = 0; i < polygon.Points.Count; i++)
            {
                LineSegment3d tempLine = new LineSegment3d(polygon.Points[i], polygon.Points[prePointIndex]);
                tempRe.Add(tempLine);
                prePointIndex = i;
            }
            return tempRe.ToArray();
        }

        /// <summary>
        /// 获取3dpolygon数组包含的所有线
        /// </summary>
        /// <param name="polygons"></param>
        /// <returns></returns>
        public static LineSegment3d[] GetAllSide(this Polygon3d[] polygons)
        {
            List<LineSegment3d> tempRe = new List<LineSegment3d>();
            // Sides are concatenated polygon by polygon, so an edge shared by two polygons appears
            // once for each of them.
            foreach (var p in polygons)
            {
                tempRe.AddRange(p.GetAllSide());
            }
            return tempRe.ToArray();
        }

        /// <summary>
        /// 获取多边形的法向平面
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static Plane3d GetPlane3d(this Polygon3d polygon)
        {
            // The plane is not fitted to the vertices. It passes through the first point with the
            // stored Normal, so every caller relies on Normal being set and at least one point
            // existing.
            return new Plane3d(polygon.Points[0], polygon.Normal);
        }

        /// <summary>
        /// 获取多边形的第一个点到世界坐标的矩阵
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static Matrix4x4 GetAdjointMatrix4x4(this Polygon3d polygon)
        {
            var plane = polygon.GetPlane3d();

            Vector3d normal = plane.Normal;

            // The up vector only needs to lie in the plane. It is built the same way on every call,
            // so two calls for one plane flatten into the same 2D frame.
            Vector3d up = Vector3d.Cross(normal, Vector3d.IsParallel(normal, Vector3d.up) ? Vector3d.right : Vector3d.up);

            // The eye sits 1000 units behind the first point along the normal and looks at that
            // point, so the view direction is the plane normal and the polygon's plane faces the
            // view.
            Point3d eye = polygon.Points[0] - normal.normalized * 1000;
            Point3d center = polygon.Points[0];

            Matrix4x4 toWorld = Matrix4x4.CreateLookAt(eye, center, up);

            return toWorld;
        }

        /// <summary>
        /// 获取多边形的配套2d多边形
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static Polygon2d GetAdjointPolygon2d(this Polygon3d polygon, out Dictionary<Point2d, Point3d> outmapping)
        {
            // Keys are the flattened points and values the original, unprojected 3D points, so a
            // caller can turn 2D results back into the polygon's own vertices.
            Dictionary<Point2d, Point3d> mapping = new Dictionary<Point2d, Point3d>();
            Matrix4x4 matrix4x4 = polygon.GetAdjointMatrix4x4();

            var plane = polygon.GetPlane3d();
            foreach (var point in polygon.Points)
            {
                //是否存在这个重复点
                Point3d pointInPlane = PlaneToolkit.ProjectPointOnPlane(plane, point);
                Point2d point2d = matrix4x4.Multiply(pointInPlane);
                // When two vertices flatten to the same 2D point, only the first one's 3D source
                // is kept, so the 2D polygon can have fewer points than the 3D one.
                if (mapping.ContainsKey(point2d))
                {
                    //不处理
                }
                else
                {
                    mapping.Add(point2d, point);
                }
            }
            // The mapping is handed out even when the method then returns null.
            outmapping = mapping;
            // Fewer than three distinct flattened points, for example a polygon made of two
            // repeated vertices, gives null rather than a degenerate 2D polygon.
            if (mapping.Count < 3)
                return null;
            return new Polygon2d(mapping.Keys.ToArray());
        }

        /// <summary>
        /// Same flattening without the mapping output; unlike the overload above, it builds a
        /// Polygon2d even from fewer than three distinct points.
        /// </summary>
        public static Polygon2d GetAdjointPolygon2d(this Polygon3d polygon)
        {
            Dictionary<Point2d, Point3d> mapping = new Dictionary<Point2d, Point3d>();
            Matrix4x4 matrix4x4 = polygon.GetAdjointMatrix4x4();

            var plane = polygon.GetPlane3d();
            foreach (var point in polygon.Points)
            {
                Point3d pointInPlane = PlaneToolkit.ProjectPointOnPlane(plane, point);
                Point2d point2d = matrix4x4.Multiply(pointInPlane);
                // As in the overload above, a duplicate flattened point keeps only its first 3D
                // source.
                if (!mapping.ContainsKey(point2d))
                    mapping.Add(point2d, point);
            }
            return new Polygon2d(mapping.Keys.ToArray());
        }

        /// <summary>
        /// 判断多边形是不是凸多边形
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static bool IsConvex(this Polygon3d polygon)
        {
            // Convexity is decided on the flattened 2D copy produced by GetAdjointPolygon2d.
            return Polygon2dToolkit.IsConvex(polygon.GetAdjointPolygon2d());
        }

        /// <summary>
        /// 判断点是否投影在多边形内
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointProductIn(this Polygon3d polygon, Point3d point)
        {
            // The point goes straight through the look-at matrix with no on-plane check, so a
            // point above or below the polygon counts as inside when its image falls within the 2D
            // outline.
            var pointInAdjoint = (Point2d)polygon.GetAdjointMatrix4x4().Multiply(point);
            if (Polygon2dToolkit.IsPointIn(polygon.GetAdjointPolygon2d(), pointInAdjoint))
            {
                return true;
            }
            return false;
        }

        public static bool IsPointIn(this Polygon3d polygon, Point3d point)
        {
            // Unlike IsPointProductIn, the point must first lie within 2e-8 of the plane; only
            // then is the 2D containment test run.
            bool isInPlane = PlaneToolkit.IsPointOn(polygon.GetPlane3d(), point, 2e-8);
            if (isInPlane)
            {
                var pointInAdjoint = (Point2d)polygon.GetAdjointMatrix4x4().Multiply(point);
                if (Polygon2dToolkit.IsPointIn(polygon.GetAdjointPolygon2d(), pointInAdjoint))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断点是否在多边形的任意一条边线上
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointOnSide(this Polygon3d polygon, Point3d point)
        {
            var sides = polygon.GetAllSide();
            foreach (var side in sides)
            {
                // The edge tolerance of 2e-5 is far wider than the 2e-8 plane tolerance, and no
                // plane check is made, so a point near an edge passes even when it is slightly off
                // the plane.
                if (side.IsPointOn(point, 2e-5))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPointOnPoint(this Polygon3d polygon, Point3d point)
        {
            foreach (var item in polygon.Points)
            {
                // The comparison is strict: a point exactly 2e-8 from every vertex returns false.
                if (item.DistanceTo(point) < 2e-8)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPointInOrOn(this Polygon3d polygon, Point3d point)
        {
            // IsPointIn runs first. The edge test then catches boundary points the 2D containment
            // may reject, and points within 2e-5 of an edge but outside the 2e-8 plane band.
            return polygon.IsPointIn(point) || polygon.IsPointOnSide(point);
        }

        public static Triangle3d[] TriangulatorPolygon_Delaunay(this Polygon3d polygon)
        {
            Dictionary<Point2d, Point3d> map;
            // map lets each 2D triangle vertex be replaced by the 3D point it came from.
            Polygon2d poly2d = polygon.GetAdjointPolygon2d(out map);
            Triangle2d[] tris2d = Polygon2dToolkit.TriangulatorPolygon_Delaunay(poly2d);

            List<Triangle3d> tris3dRe = new List<Triangle3d>();
            foreach (Triangle2d tri2d in tris2d)
            {
                // These lookups need the triangulator to return the very Point2d values used as
                // keys; a point it created or altered would not be found in map.
                Triangle3d tri3d = new Triangle3d(map[tri2d.P1], map[tri2d.P2], map[tri2d.P3]);
                // Degenerate triangles, with repeated or collinear vertices, are dropped and
                // reported on the console instead of being returned.
                if (tri3d.IsTriangle())
                {
                    // Any triangle whose normal does not point the same way as the polygon normal
                    // is flipped, so the winding agrees with the polygon.
                    if (Vector3d.IsSimilarDirection(tri3d.Normal, polygon.Normal))
                    {
                        tris3dRe.Add(tri3d);
                    }
                    else
                    {
                        tris3dRe.Add(tri3d.CreateBack());
                    }
                }
                else
                {
                    Console.WriteLine("坏了一个三角形");
                }
            }
            return tris3dRe.ToArray();
        }

        public static Polygon3d CreateBack(this Polygon3d polygon)
        {
            Polygon3d newOne = new Polygon3d();
            // Reversing the point order and negating Normal together keep the winding consistent
            // with the normal; A,B,C becomes C,B,A.
            for (int i = polygon.Points.Count - 1; i >= 0; i--)
                newOne.Points.Add(polygon.Points[i]);
            newOne.Normal = polygon.Normal * -1;
            return newOne;
        }

        /// <summary>
        /// Translates every vertex by direction; Normal is copied as is, since a translation does
        /// not change it.
        /// </summary>
        public static Polygon3d CreateOffset(this Polygon3d polygon, Vector3d direction)
        {
            Polygon3d newOne = new Polygon3d();
            foreach (Point3d point in polygon.Points)
            {
                newOne.Points.Add(point + direction);
            }
            newOne.Normal = polygon.Normal;
            return newOne;
        }

        public static bool IsPolygon3d(this Polygon3d pol)
        {
            // The hash set removes duplicates, so the check is for at least three distinct points;
            // three distinct collinear points still pass.
            HashSet<Point3d> hash = new HashSet<Point3d>(pol.Points);

            if (hash.Count < 3)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取 pol3d 和 prism 相交的部分 (No test)
        /// </summary>
        /// <param name="pol3d"></param>
        /// <param name="prism"></param>
        /// <returns></returns>
        public static Polygon3d GetIntersectWith(this Polygon3d pol3d, Prism prism)
        {
            // Only the polygon's plane is used, not its outline. Each prism edge that crosses the
            // plane adds its hit point, projected onto the plane, in the order prism.GetAllSide()
            // returns the edges.
            var plane = pol3d.GetPlane3d();
            LineSegment3d[] lines = prism.GetAllSide();
            List<LineSegment3d> lines2 = new List<LineSegment3d>();
            Polygon3d pol = new Polygon3d();
            foreach (LineSegment3d line in lines)
            {
                var point = plane.LineSegmentIntersection(line);
                if (point != null)
                {
                    pol.Points.Add(plane.ProjectPointOnPlane(point.Value));
                }
            }
            // Fewer than three hits cannot form a polygon, so null is returned.
            if (pol.Points.Count < 3)
            {
                return null;
            }

            return pol;
        }

        /// <summary>
        /// 获取3d多边形和3d线段的交点
        /// </summary>
        /// <param name="pol3d"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static Point3d? LineSegmentIntersection(this Polygon3d pol3d, LineSegment3d line)
        {
            var plane = pol3d.GetPlane3d();
            Point3d? point = plane.LineSegmentIntersection(line);
            // The plane hit counts only when it lies inside the polygon or within 2e-5 of one of
            // its edges.
            if (point != null && pol3d.IsPointInOrOn(point.Value))
            {
                return point;
            }
            return null;
        }
    }
}
