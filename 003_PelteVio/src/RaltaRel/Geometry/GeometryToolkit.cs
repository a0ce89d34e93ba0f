/*
 * Whole-mesh helpers for PolygonGeometry3d: distinct edges, the mean of face centroids, a
 * random-line inside test, a two-sided cap along a plane and a translated copy. The edge list from
 * GetAllSide feeds both the inside test and the plane cap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    public static class GeometryToolkit
    {

        /// <summary>
        /// Checks each face edge against every edge kept so far with IsSameWith, so an edge shared
        /// by two faces appears once. The cost grows with the square of the edge count.
        /// </summary>
        public static LineSegment3d[] GetAllSide(this PolygonGeometry3d polgeo)
        {
            List<LineSegment3d> list = new List<LineSegment3d>();
            
            foreach (Polygon3d pol in polgeo.ListPolygon3d)
            {
                foreach (LineSegment3d l in Polygon3dToolkit.GetAllSide(pol))
                {
                    bool have = false;
                    foreach (var item in list)
                    {
                        if (LineToolkit.IsSameWith(item, l))
                        {
                            have = true;
                            break;
                        }
                    }
                    if (!have)
                    {
                        list.Add(l);
                    }
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// Unweighted mean of the face centroids, so each face counts once whatever its size. For
        /// example, one large and one tiny face give the midpoint of their two centroids.
        /// </summary>
        public static Point3d GetCentreOfGravity(this PolygonGeometry3d polgeo)
        {
            List<Point3d> list = new List<Point3d>();
            foreach (Polygon3d pol in polgeo.ListPolygon3d)
            {
                list.Add(Polygon3dToolkit.GetCentreOfGravity(pol));
            }
            Vector3d v = new Vector3d();
            foreach (var item in list)
            {
                v += item;
            }
            v /= list.Count;
            return (Point3d)v;
        }
        /// <summary>
        /// Tries up to 100 random lines through the point to find one that meets no mesh edge, so
        /// no hit is counted twice across a shared edge, and throws if none is found. It then
        /// counts the faces the line hits and returns true for an odd count.
        /// </summary>
        [Obsolete("不要使用  效果不佳  除非没有冗余的面")]
        public static bool IsPointIn(this PolygonGeometry3d polgeo, Point3d pol)
        {
            Vector3d dir;
            Line3d line=null;
            bool can = false;
            for (int index = 0; index < 100 && !can; index++)
            {
                dir = Vector3d.CreateRandom();
                line = new Line3d(pol, dir);
                can = true;
                foreach (var l in GetAllSide(polgeo))
                {
                    if (LineToolkit.GetIntersectionOfLine(l, line).HasValue)
                    {
                        can = false;
                        break;
                    }
                }
            }
            if (!can)
            {
                throw new Exception("100次的检测 没有检测出来   可用直线    请尝试调大检测次数GeometryToolkit.IsPointIn");
            }
            int iscasttimes = 0;
            foreach (var item in polgeo.ListPolygon3d)
            {
                if (CastToolkit.Line3dCast(item, line))
                {
                    iscasttimes++;
                }
            }
            if (iscasttimes % 2 == 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Collects the plane's crossings with the distinct edges and triangulates them in that
        /// plane. Returns all front triangles followed by all their back-facing copies. Fewer than
        /// three crossings give an empty array.
        /// </summary>
        public static Polygon3d[] GetCutting_DoubleHoleSurface(this PolygonGeometry3d pgeo, Plane3d plan)
        {
            HashSet<Point3d> set = new HashSet<Point3d>();
            LineSegment3d[] lines = GetAllSide(pgeo);
            foreach (var item in lines)
            {
                Point3d? p = PlaneToolkit.LineSegmentIntersection(plan, item);
                if (p.HasValue)
                {
                    set.Add(p.Value); //所有相交点
                }
            }
            Point3d[] points = set.ToArray();
            if (points.Length < 3)
            {
                return new Polygon3d[0];
            }
            //三角化平面
            Triangle3d[] tris = DelaunayToolkit.BuildingTriangle3d(points,plan);

            List<Polygon3d> list0 = new List<Polygon3d>();
            List<Polygon3d> list1 = new List<Polygon3d>();
            foreach (var t in tris)
            {
                Polygon3d pol = TriangleToolkit.ToPolygon3d(t);
                list0.Add(pol);
                list1.Add(Polygon3dToolkit.CreateBack(pol));
            }
            List<Polygon3d> all = new List<Polygon3d>();
            all.AddRange(list0);
            all.AddRange(list1);

            return all.ToArray();
        }
        /// <summary>
        /// Offsets every face by the same vector into a new geometry.
        /// </summary>
        public static PolygonGeometry3d CreateOffset(this PolygonGeometry3d polgeo, Vector3d offset)
        {
            PolygonGeometry3d pgeo = new PolygonGeometry3d();
            foreach (Polygon3d pol in polgeo.ListPolygon3d)
            {
                pgeo.AddPolygonFace(Polygon3dToolkit.CreateOffset(pol, offset));
            }
            return pgeo;
        }

    }
}
