/*
 * Models a prism as a bottom polygon plus a direction vector; the top is the bottom shifted by
 * that vector and is rebuilt on every TopSurface access. The constructors set the bottom and
 * direction either directly, from two polygons, or centred on a polygon with a thickness, and the
 * static factory centres the prism on a middle surface. From these two fields the class derives
 * points, edges, single- or double-sided faces and a centre of gravity, and answers whether a
 * point is inside or on the surface.
 */
using System;
using RaltaRel.Common;

using MyMath = System.Math;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// 棱柱体,底面为任意形状的Polgon3d对象(可以不共面)
    /// </summary>
    [Serializable]
    public class Prism:Geometry3d
    {
        /// <summary>
        /// 底部的面,棱柱的长度为矢量的长度
        /// </summary>
        public Polygon3d BottomSurface;
        /// <summary>
        /// 决定棱柱体的矢量
        /// </summary>
        public Vector3d Direction;

        /// <summary>
        /// Lets the static factory create an empty prism and set both fields itself.
        /// </summary>
        private Prism() 
        {
        }

        /// <summary>
        /// 由一个面,一个矢量定义一个棱体
        /// </summary>
        public Prism(Polygon3d bottomSurface , Vector3d direction)
        {
            BottomSurface = bottomSurface;
            Direction = direction;
        }

        /// <summary>
        /// 由两个Polygon3d对象定义一个棱柱
        /// </summary>
        public Prism(Polygon3d shape1, Polygon3d shape2)
        {
            BottomSurface = shape1;
            // Only the first point of each polygon is used: shape1.Points[0] at (0,0,0) and
            // shape2.Points[0] at (0,0,5) give Direction (0,0,5). The top is then rebuilt from
            // shape1, not taken from shape2.
            Direction = shape2.Points[0] - shape1.Points[0];
        }

        /// <summary>
        /// 由一个Polygon3d对象和厚度定义一个棱柱
        /// </summary>
        public Prism(Polygon3d shape1, double thickness)
        {
            Vector3d normal = shape1.Normal.normalized;
            // Shifting back by half the thickness and spanning the full thickness centres the
            // prism on shape1: with thickness 2 and normal (0,0,1), the bottom sits 1 below shape1
            // and the top 1 above.
            Vector3d direction = normal * (-thickness / 2);
            BottomSurface = Polygon3dToolkit.CreateOffset(shape1, direction);
            Direction = normal * thickness;
        }

        /// <summary>
        /// 长标本图形在两端延伸得到的棱柱
        /// </summary>
        /// <param name="centerSurface">中间面</param>
        /// <param name="direction">上下两个方向最大(最外)点的偏移向量</param>
        public static Prism Create_ExtensionsUpDown(Polygon3d centerSurface, Vector3d direction)
        {
            Prism newlabel = new Prism();
            // Same centring as the thickness constructor with any vector: the bottom sits half of
            // direction behind the centre surface and the top half ahead.
            newlabel.BottomSurface = Polygon3dToolkit.CreateOffset(centerSurface, -direction / 2);
            newlabel.Direction = direction;
            return newlabel;
        }

        /// <summary>
        /// Computed anew on every access, so loops that read it once per point build a new offset
        /// polygon each time.
        /// </summary>
        public Polygon3d TopSurface { get { return Polygon3dToolkit.CreateOffset(BottomSurface, Direction); } }

        /// <summary>
        /// Bottom points first, then top points, so index i and i + n are matching corners.
        /// </summary>
        public Point3d[] GetAllPoint()
        {
            List<Point3d> points = new List<Point3d>();
            points.AddRange(BottomSurface.Points);
            points.AddRange(TopSurface.Points);
            return points.ToArray();
        }

        /// <summary>
        /// 取得用线段描述的边线,可能与顶面,底面重复
        /// </summary>
        public LineSegment3d[] GetAllSide()
        {
            // n connecting edges, then the bottom and top outlines.
            List<LineSegment3d> sides = new List<LineSegment3d>();

            for (int i = 0; i < BottomSurface.Points.Count; i++)
            {
                sides.Add(new LineSegment3d(BottomSurface.Points[i], TopSurface.Points[i]));
            }

            sides.AddRange(Polygon3dToolkit.GetAllSide(BottomSurface));
            sides.AddRange(Polygon3dToolkit.GetAllSide(TopSurface));

            return sides.ToArray();
        }

        /// <summary>
        /// 取得该棱柱体的所有的侧面,用多边形对象表示;
        /// 每个侧面都有正反两个面
        /// </summary>
        public Polygon3d[] CreateAllAroundFaces_DoubleSurface()
        {
            List<Polygon3d> faces = new List<Polygon3d>();
            // Same wrap-around pairing as the bucket walls: i trails j, starting from the last
            // point.
            int i = BottomSurface.Points.Count - 1;
            for (int j = 0; j < BottomSurface.Points.Count; j++)
            {
                Point3d p1 = BottomSurface.Points[i];
                Point3d p1_1 = TopSurface.Points[i];

                Point3d p2 = BottomSurface.Points[j];
                Point3d p2_2 = TopSurface.Points[j];

                // Each side wall appears with both windings, giving 2n faces.
                faces.Add(new Polygon3d(p1, p1_1, p2_2, p2));
                faces.Add(new Polygon3d(p2, p2_2, p1_1, p1));
                i = j;
            }


            return faces.ToArray();
        }

        /// <summary>
        /// 取得该棱柱体的所有的面,用多边形对象表示;
        /// 各面的法线矢量方向不全一致
        /// </summary>
        public Polygon3d[] CreateAllFaces_DoubleSurface()
        {
            List<Polygon3d> faces = new List<Polygon3d>();
            int i = BottomSurface.Points.Count - 1;
            for (int j = 0; j < BottomSurface.Points.Count; j++)
            {
                Point3d p1 = BottomSurface.Points[i];
                Point3d p1_1 = TopSurface.Points[i];

                Point3d p2 = BottomSurface.Points[j];
                Point3d p2_2 = TopSurface.Points[j];

                faces.Add(new Polygon3d(p1, p1_1, p2_2, p2));
                faces.Add(new Polygon3d(p2, p2_2, p1_1, p1));
                i = j;
            }

            // Adds both caps with their reversed copies from Polygon3dToolkit.CreateBack, giving
            // 2n + 4 faces in all.
            faces.Add(BottomSurface);
            faces.Add(Polygon3dToolkit.CreateBack(BottomSurface));
            Polygon3d TopPolygon = TopSurface;
            faces.Add(TopPolygon);
            faces.Add(Polygon3dToolkit.CreateBack(TopPolygon));

            return faces.ToArray();
        }

        /// <summary>
        /// 取得该棱柱体的所有的面,用多边形对象表示;
        /// 各面的法线矢量方向不全一致
        /// </summary>
        public Polygon3d[] CreateAllFaces_SingleSurface()
        {
            List<Polygon3d> faces = new List<Polygon3d>();
            int i = BottomSurface.Points.Count - 1;
            for (int j = 0; j < BottomSurface.Points.Count; j++)
            {
                Point3d p1 = BottomSurface.Points[i];
                Point3d p1_1 = TopSurface.Points[i];

                Point3d p2 = BottomSurface.Points[j];
                Point3d p2_2 = TopSurface.Points[j];

                // Only one winding per wall is kept; with the flipped bottom and the plain top
                // this gives n + 2 faces.
                faces.Add(new Polygon3d(p2, p2_2, p1_1, p1));
                i = j;
            }

            faces.Add(Polygon3dToolkit.CreateBack(BottomSurface));
            faces.Add(TopSurface);

            return faces.ToArray();
        }

        /// <summary>
        /// 取得棱柱体的重心
        /// </summary>
        public Point3d GetCentreOfGravity()
        {
            // Averages the centroids of the bottom and top polygons, both computed by
            // Polygon3dToolkit.
            return (Point3d)((Vector3d)(Polygon3dToolkit.GetCentreOfGravity(BottomSurface) + (Vector3d)Polygon3dToolkit.GetCentreOfGravity(TopSurface)) / 2);
        }

        public bool IsPointIn(Point3d point)
        {
            // The test line passes through the point parallel to the prism's direction.
            Line3d v = new Line3d(point, Direction);
            bool b1 = CastToolkit.Line3dCast(BottomSurface, v);
            bool b2 = CastToolkit.Line3dCast(BottomSurface, v);
            Point3d? p1 = PlaneToolkit.LineIntersection(Polygon3dToolkit.GetPlane3d(BottomSurface), v.P0, v.P1);
            Point3d? p2 = PlaneToolkit.LineIntersection(Polygon3dToolkit.GetPlane3d(TopSurface), v.P0, v.P1);

            // Both flags must hold before the plane crossings p1 and p2 are used; the point then
            // counts as inside when it lies on the segment joining them.
            if (b1 && b2)
            {
                LineSegment3d l = new LineSegment3d(p1.Value, p2.Value);
                return l.IsPointOn(point);
            }
            else
            {
                return false;
            }
        }

        public bool IsPointOnSurface(Point3d point)
        {

            // Tests against the n + 2 single-sided faces and returns on the first one for which
            // IsPointOnSide holds.
            Polygon3d[] allShape = this.CreateAllFaces_SingleSurface();


            foreach (var item in allShape)
            {
                if (Polygon3dToolkit.IsPointOnSide(item, point))
                    return true;
            }
            return false;
        }

        public bool IsPointInOrOn(Point3d point)
        {
            // The interior test runs first; the face test runs only when it fails.
            return IsPointIn(point) || IsPointOnSurface(point);
        }


        public override string ToString()
        {
            // Joins the string forms of the bottom and the freshly built top.
            return "Prism:" + BottomSurface + TopSurface;
        }
    }
}
