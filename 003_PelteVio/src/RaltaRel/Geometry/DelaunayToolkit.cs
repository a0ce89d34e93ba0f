/*
 * Triangulates point sets. Several 2D Delaunay back ends are wrapped to return Triangle2d arrays.
 * 3D points are projected into a plane, triangulated in 2D and mapped back to their 3D sources
 * through a dictionary. BuildingTriangle2d adds four fixed corner points before calling the D2
 * back end, and BuildingTriangle3d drops triangles touching them because those corners have no 3D
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaltaRel.Common;
using RaltaRel.Geometry.PointCloud.Delaunay2;
using RaltaRel.Geometry.PointCloud.Delaunay2.Geometry;

namespace RaltaRel.Geometry
{
    public static class DelaunayToolkit
    {
        public static Triangle2d[] BuildingTriangle2d_D1(RaltaRel.Common.Point2d[] points)
        {
            return RaltaRel.Geometry.PointCloud.Delaunay1.Help.BuildingTriangle2d(points);
        }
        /// <summary>
        /// Copies the points into the D2 library's Point type in the same order, so each returned
        /// triangle's indices p1, p2 and p3 map straight back into the input array.
        /// </summary>
        public static Triangle2d[] BuildingTriangle2d_D2(RaltaRel.Common.Point2d[] points)
        {
            
                List<Point> pts = new List<Point>();
                foreach (var item in points)
                {
                    pts.Add(new Point(item.X, item.Y));
                }
            
            List<Triangle> list = Delauney.Triangulate(pts);

            List<Triangle2d> newlist = new List<Triangle2d>();
            foreach (var item in list)
            {
                newlist.Add(new Triangle2d(points[item.p1], points[item.p2], points[item.p3]));
            }
            return newlist.ToArray();
        }
        public static Triangle2d[] BuildingTriangle2d_D3(RaltaRel.Common.Point2d[] points)
        {
            return RaltaRel.Geometry.PointCloud.Delaunay3.Helper.BuildingTriangle2d(points);
        }
        /// <summary>
        /// The HashSet removes duplicate points before the D4 back end sees them.
        /// </summary>
        public static Triangle2d[] BuildingTriangle2d_D4(RaltaRel.Common.Point2d[] points)
        {
            
            return RaltaRel.Geometry.PointCloud.Delaunay4.Helper.BuildingTriangle2d(new HashSet<Point2d>(points));
        }
        public static Triangle2d[] BuildingTriangle2d(this Point2d[] point2ds)
        {
            

            //三角化一个闭合的凸多边形属于简单的三角化
            //首先向原本的点集合里面添加一个矩形的四个点  创建一个大的矩形包围原本的点击  从而创建一个最基本的三角化网格
            HashSet<Point2d> points = new HashSet<Point2d>();
            // The four corners join the input set, and a corner equal to an input point is stored
            // once. These corners reach the caller's output like any other vertex.
            points.Add(new Point2d(-100, -200));
            points.Add(new Point2d(100, -200));
            points.Add(new Point2d(-100, 200));
            points.Add(new Point2d(100, 200));
            foreach (var item in point2ds)
            {
                points.Add(item);
            }
            Point2d[] pol2ds = points.ToArray();
            if (pol2ds.Length < 3)
            {
                return new Triangle2d[0];
            }
            return BuildingTriangle2d_D2(pol2ds);//D2
        }
        /// <summary>
        /// Projects each point onto the plane, which is fitted from the points when none is given.
        /// Each point is then viewed from 1000 units behind the plane along its normal, with an
        /// in-plane up direction, to get a 2D key. The dictionary keeps the first 3D point for each
        /// key; later points with the same key are logged and dropped. Fewer than three keys gives
        /// an empty array.
        /// </summary>
        public static Triangle3d[] BuildingTriangle3d(this Point3d[] point3ds, Plane3d plan3d = null)
        {
            if (plan3d == null)
            {
                plan3d = Plane3d.CreateByPoints(point3ds);
            }
            Vector3d normal = plan3d.Normal.normalized;
            Vector3d dir = PlaneToolkit.GetOneDirectionOnPlan(plan3d, 200);

            //创建字典存点  方便查询
            Dictionary<Point2d, Point3d> dic = new Dictionary<Point2d, Point3d>();
            //创建一个平面矩阵
            Matrix4x4 mat = Matrix4x4.CreateLookAt(plan3d.Position - normal * 1000, plan3d.Position, dir);
            foreach (Point3d p in point3ds)
            {
                Point3d pp = PlaneToolkit.ProjectPointOnPlane(plan3d, p);
                Point2d p2 = (Point2d)(Vector2d)mat.Multiply(pp);
                if (dic.ContainsKey(p2))
                {
                    Console.WriteLine("BuildingTriangle3d      pp2 重复  ");
                }
                else
                {
                    dic.Add(p2, p);
                }

            }
            if (dic.Count < 3)
            {
                Console.WriteLine("顶点数  太少   退出");
                return new Triangle3d[0];
            }
            
            Triangle2d[] tris = BuildingTriangle2d(dic.Keys.ToArray());
            
            //把三角形转换为Triangle3d对象
            List<Triangle3d> trilist = new List<Triangle3d>();
            foreach (var item in tris)
            {
                Point3d p1p;
                Point3d p2p;
                Point3d p3p;
                // Vertices without a 3D source, such as BuildingTriangle2d's added corners, fail
                // the lookup, so every triangle using one is skipped. An empty result is only
                // logged.
                bool b1 = dic.TryGetValue(item.P1, out p1p);
                bool b2 = dic.TryGetValue(item.P2, out p2p);
                bool b3 = dic.TryGetValue(item.P3, out p3p);
                if (b1 && b2 && b3)
                {
                    Triangle3d tri3d=new Triangle3d(p1p,p2p,p3p);
                    trilist.Add(tri3d);
                }
            }
            if (trilist.Count < 1)
            {
                Console.WriteLine("三角形数量  太少   退出");
            }
            return trilist.ToArray();
        }
        /// <summary>
        /// Uses the same projection as BuildingTriangle3d but calls the D3 back end and indexes the
        /// dictionary directly. Every vertex it returns must therefore be one of the keys passed
        /// in, or the indexer throws KeyNotFoundException.
        /// </summary>
        public static Triangle3d[] BuildingTriangle3d_D3(this Point3d[] point3ds, Plane3d plan3d = null)
        {
            if (plan3d == null)
            {
                plan3d = Plane3d.CreateByPoints(point3ds);
            }
            Vector3d normal = plan3d.Normal.normalized;
            Vector3d dir = PlaneToolkit.GetOneDirectionOnPlan(plan3d, 200);

            //创建字典存点  方便查询
            Dictionary<Point2d, Point3d> dic = new Dictionary<Point2d, Point3d>();
            //创建一个平面矩阵
            Matrix4x4 mat = Matrix4x4.CreateLookAt(plan3d.Position - normal * 1000, plan3d.Position, dir);
            foreach (Point3d p in point3ds)
            {
                Point3d pp = PlaneToolkit.ProjectPointOnPlane(plan3d, p);
                Point2d p2 = (Point2d)(Vector2d)mat.Multiply(pp);
                if (dic.ContainsKey(p2))
                {
                    Console.WriteLine("BuildingTriangle3d      pp2 重复  ");
                }
                else
                {
                    dic.Add(p2, p);
                }

            }
            if (dic.Count < 3)
            {
                Console.WriteLine("定点数  太少   退出");
                return new Triangle3d[0];
            }
            Triangle2d[] tris = BuildingTriangle2d_D3(dic.Keys.ToArray());
            //把三角形转换为Triangle3d对象
            List<Triangle3d> list = new List<Triangle3d>();

            foreach (Triangle2d item in tris)
            {
                Triangle3d tri3d = new Triangle3d(dic[item.P1], dic[item.P2], dic[item.P3]);
                list.Add(tri3d);
            }
            if (list.Count < 1)
            {
                Console.WriteLine("三角形数量  太少   退出");
            }
            return list.ToArray();
        }
    }
}
