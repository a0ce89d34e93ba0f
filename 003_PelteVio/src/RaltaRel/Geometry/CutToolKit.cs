/*
 * Splits triangles, polygons and polygon meshes into smaller triangles along lines, segments,
 * planes or prism cross-sections, and removes the pieces that fall inside a prism. The core is the
 * single-triangle cut: the cutter's crossings with the triangle's sides are gathered with the
 * corners and re-triangulated through DelaunayToolkit. One line overload instead picks a fixed
 * split for each crossing pattern. Polygon and mesh overloads first triangulate each face, then
 * cut every triangle on its own and concatenate the results. Cut_Remove builds on the prism cut:
 * it turns the pieces back into faces and drops those whose sample point lies in the prism.
 */
using RaltaRel.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.Geometry
{
    public static class CutToolkit
    {
        /// <summary>
        /// Gathers the three corners plus each point where the line meets a side. Crossings within
        /// 0.02 of a corner, as tested by IsPointOnPoint, are skipped, so a line through a corner
        /// adds nothing there. With no new point (a set of 3 or fewer) the triangle is returned
        /// alone; otherwise all points are triangulated afresh. Example: a line crossing two sides
        /// mid-way gives five points to triangulate.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds_Delaunay(this Triangle3d tri, Line3d line)
        {
            List<Triangle3d> list = new List<Triangle3d>();
            // An invalid line leaves the triangle uncut rather than giving an empty result.
            if (!LineToolkit.IsLine3d(line))
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }
            
            HashSet< Point3d> set = new HashSet<Point3d>(tri.Points);
            LineSegment3d[] lines = TriangleToolkit.GetAllSide(tri);
            foreach (var item in lines)
            {
                Point3d? p = LineToolkit.GetIntersectionOfLine(item, line);
                if (p.HasValue)
                {
                    if (TriangleToolkit.IsPointOnPoint(tri, p.Value, 0.02))
                        continue;
                    set.Add(p.Value); //所有相交点
                }
            }
            if (set.Count <= 3)
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }
            
            //三角形Z轴已经发生浮动了  转变为平面坐标去三角化
            //求出三角化
            Point3d[] points = set.ToArray();

            // No plane is passed, so one is fitted through the points; they lie on the triangle's
            // sides, so they are coplanar with it up to rounding.
            Triangle3d[] tris = DelaunayToolkit.BuildingTriangle3d(points);

            return tris;
        }
        /// <summary>
        /// Case-by-case variant. p1, p2 and p3 are the crossings with sides P1-P2, P2-P3 and P3-P1,
        /// and which of them exist picks the split. One crossing fans two triangles from the
        /// opposite corner. Two crossings cut off the corner between them and split the rest in
        /// two.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Triangle3d tri, Line3d line)
        {
            List<Triangle3d> list = new List<Triangle3d>();
            if (!LineToolkit.IsLine3d(line))
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }

            LineSegment3d l1 = new LineSegment3d(tri.P1, tri.P2);
            LineSegment3d l2 = new LineSegment3d(tri.P2, tri.P3);
            LineSegment3d l3 = new LineSegment3d(tri.P3, tri.P1);
            Point3d? p1 = LineToolkit.GetIntersectionOfLine(l1, line);
            Point3d? p2 = LineToolkit.GetIntersectionOfLine(l2, line);
            Point3d? p3 = LineToolkit.GetIntersectionOfLine(l3, line);
            // Crossings near a corner are discarded, so a line through a corner counts once.
            // Example: a line through P1 that crosses side P2-P3 drops p1 and p3 and keeps only
            // p2, giving (P1,P2,p2) and (P1,p2,P3).
            if (p1.HasValue)
            {
                if (TriangleToolkit.IsPointOnPoint(tri, p1.Value, 0.02))
                    p1 = null;
            }
            if (p2.HasValue)
            {
                if (TriangleToolkit.IsPointOnPoint(tri, p2.Value, 0.02))
                    p2 = null;
            }
            if (p3.HasValue)
            {
                if (TriangleToolkit.IsPointOnPoint(tri, p3.Value, 0.02))
                    p3 = null;
            }
            // No crossing is left: the line misses the triangle or only touches corners.
            if (!p1.HasValue && !p2.HasValue && !p3.HasValue)
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }

            if (p1.HasValue && !p2.HasValue && !p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P3, tri.P1, p1.Value));
                list.Add(new Triangle3d(tri.P3, p1.Value, tri.P2));
                return list.ToArray();
            }
            if (!p1.HasValue && p2.HasValue && !p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P1, tri.P2, p2.Value));
                list.Add(new Triangle3d(tri.P1, p2.Value, tri.P3));
                return list.ToArray();
            }
            if (!p1.HasValue && !p2.HasValue && p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P1, tri.P2, p3.Value));
                list.Add(new Triangle3d(tri.P3, p3.Value, tri.P2));
                return list.ToArray();
            }
            if (!p1.HasValue && p2.HasValue && p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P3, p3.Value, p2.Value));
                list.Add(new Triangle3d(tri.P1, p2.Value, p3.Value));
                list.Add(new Triangle3d(tri.P1, tri.P2, p2.Value));
                return list.ToArray();
            }
            if (p1.HasValue && !p2.HasValue && p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P1, p1.Value, p3.Value));
                list.Add(new Triangle3d(tri.P2, p3.Value, p1.Value));
                list.Add(new Triangle3d(tri.P2, tri.P3, p3.Value));
                return list.ToArray();
            }
            // Worked case: crossings on P1-P2 and P2-P3 cut off the corner triangle (P2,p2,p1).
            // The leftover quadrilateral P1,p1,p2,P3 is then split along the diagonal P1-p2.
            if (p1.HasValue && p2.HasValue && !p3.HasValue)
            {
                list.Clear();
                list.Add(new Triangle3d(tri.P2, p2.Value, p1.Value));
                list.Add(new Triangle3d(tri.P1, p1.Value, p2.Value));
                list.Add(new Triangle3d(tri.P1, p2.Value, tri.P3));
                return list.ToArray();
            }
            
            return list.ToArray();
        }
        /// <summary>
        /// Applies the lines one after another, cutting every piece made so far by the next line
        /// with the Delaunay variant, so the piece count can grow with each line. An empty array
        /// returns just the original triangle.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Triangle3d tri, Line3d[] lines)
        {
            List<Triangle3d> trilist = new List<Triangle3d>();
            List<Triangle3d> trilist2 = new List<Triangle3d>();
            trilist.Add(tri);
            foreach (var item in lines)
            {
                // trilist2 collects this round's output and then replaces trilist, so each line
                // sees only the latest pieces.
                trilist2.Clear();
                foreach (var t in trilist)
                {
                    trilist2.AddRange(GetCuttingTriangle3ds_Delaunay(t, item));
                }
                trilist.Clear();
                trilist.AddRange(trilist2);
            }
            return trilist.ToArray();
        }
        /// <summary>
        /// Re-triangulates when both segment ends lie on the triangle's sides and not both on its
        /// corners (such a segment is a side). Anything else returns the triangle unchanged.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Triangle3d tri, LineSegment3d line)
        {
            List<Triangle3d> list = new List<Triangle3d>();
            if (!LineToolkit.IsLineSegment3d(line))
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }
            //两条线段的情况   防止剪不掉
            //要求线段的两端点  都存或者在三角形上  也或者等于三角形的边
            bool b1 = TriangleToolkit.IsPointOnSide(tri, line.Start);
            bool b2 = TriangleToolkit.IsPointOnSide(tri, line.End);
            if (!(b1 && b2))
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }
            bool b3 = TriangleToolkit.IsPointOnPoint(tri, line.Start);
            bool b4 = TriangleToolkit.IsPointOnPoint(tri, line.End);
            if (b3 && b4)
            {
                list.Clear();
                list.Add(tri);
                return list.ToArray();
            }

            // Corners are seeded first and an end is added only if it is not a corner. One end on
            // a corner gives four points; neither end on a corner gives five.
            HashSet<Point3d> set = new HashSet<Point3d>(tri.Points);
            if (!TriangleToolkit.IsPointOnPoint(tri, line.Start))
            {
                set.Add(line.Start);
            }
            if (!TriangleToolkit.IsPointOnPoint(tri, line.End))
            {
                set.Add(line.End);
            }
            //三角化平面
            Point3d[] points = set.ToArray();
            
            // The segment is not passed as a constraint; it only contributes vertices to a
            // Delaunay triangulation in a plane fitted through these points.
            Triangle3d[] tris = DelaunayToolkit.BuildingTriangle3d(points);

            return tris;
        }
        /// <summary>
        /// Cuts with a plane. The plane's crossings with the sides join the corners, the set is
        /// triangulated in the triangle's own plane, and only proper triangles with a sample point
        /// inside the original are kept. A degenerate input yields an empty array. A plane that
        /// adds no new point returns the triangle unchanged.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Triangle3d tri, Plane3d plan)
        {
            if (!TriangleToolkit.IsTriangle(tri))
            {
                return new Triangle3d[0];
            }
            HashSet<Point3d> set = new HashSet<Point3d>(tri.Points);
            LineSegment3d[] lines = TriangleToolkit.GetAllSide(tri);
            foreach (var item in lines)
            {
                Point3d? p = PlaneToolkit.LineSegmentIntersection(plan, item);
                if (p.HasValue)
                {
                    // Here a corner crossing is judged with IsPointOnPoint's default tolerance,
                    // not 0.02.
                    if (TriangleToolkit.IsPointOnPoint(tri, p.Value))
                        continue;
                    set.Add(p.Value); //所有相交点
                }
            }
            if (set.Count <= 3)
            {
                return new Triangle3d[] { tri };
            }
            // Passing the triangle's plane keeps the 2D projection aligned with it instead of
            // refitting one from the points.
            Triangle3d[] tris0 = DelaunayToolkit.BuildingTriangle3d(set.ToArray(), TriangleToolkit.GetPlane3d(tri));
            List<Triangle3d> list2 = new List<Triangle3d>();
            foreach (var item in tris0)
            {
                if (TriangleToolkit.IsTriangle(item))
                {
                    if (TriangleToolkit.IsPointIn(tri, TriangleToolkit.GetOnePointInCloud(item)))
                    {
                        list2.Add(item);
                    }
                }
            }
            return list2.ToArray();
        }
        /// <summary>
        /// Cuts by a prism's cross-section. The triangle's plane is intersected with the prism, and
        /// each side of the resulting polygon is extended to a full Line3d. The triangle is then
        /// cut by all of these lines in turn, so the cuts run across the whole triangle, not just
        /// along the section outline.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Triangle3d tri, Prism prism)
        {
            Plane3d plan =TriangleToolkit.GetPlane3d(tri);
            Polygon3d inter= PlaneToolkit.GetIntersectWith(plan,prism);
            List<Line3d> list = new List<Line3d>();
            foreach (LineSegment3d l in Polygon3dToolkit.GetAllSide(inter))
            {
                list.Add(l.Line);
            }
            Triangle3d[] tris=GetCuttingTriangle3ds(tri,list.ToArray());
            return tris;
        }
        /// <summary>
        /// Triangulates the polygon, then cuts each triangle by the plane and joins the pieces in
        /// order.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Polygon3d pol, Plane3d plan)
        {
            
            Triangle3d[] tris = Polygon3dToolkit.TriangulatorPolygon_Delaunay(pol);

            List<Triangle3d> list = new List<Triangle3d>();
            foreach (Triangle3d tri in tris)
            {
                list.AddRange(GetCuttingTriangle3ds(tri, plan));
            }
            
            return list.ToArray();
        }
        /// <summary>
        /// Same flow as the plane overload, with the prism cut applied to each triangle.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this Polygon3d pol, Prism prism)
        {
            
            Triangle3d[] tris = Polygon3dToolkit.TriangulatorPolygon_Delaunay(pol);

            List<Triangle3d> list = new List<Triangle3d>();
            foreach (Triangle3d tri in tris)
            {
                list.AddRange(GetCuttingTriangle3ds(tri, prism));
            }

            return list.ToArray();
        }
        /// <summary>
        /// Every face is triangulated first and all triangles are then cut. The output is a flat
        /// triangle list with no link back to the face it came from.
        /// </summary>
        public static Triangle3d[] GetCuttingTriangle3ds(this PolygonGeometry3d pgeo, Plane3d plan)
        {
            List<Triangle3d> list = new List<Triangle3d>();
            foreach (var item in pgeo.ListPolygon3d)
            {
                list.AddRange(Polygon3dToolkit.TriangulatorPolygon_Delaunay(item));
            }
            List<Triangle3d> list2 = new List<Triangle3d>();
            foreach (var cli in list)
            {
                list2.AddRange(GetCuttingTriangle3ds(cli, plan));
            }
            return list2.ToArray();
        }
        public static Triangle3d[] GetCuttingTriangle3ds(this PolygonGeometry3d pgeo, Prism prism)
        {
            List<Triangle3d> list = new List<Triangle3d>();
            foreach (var item in pgeo.ListPolygon3d)
            {
                list.AddRange(Polygon3dToolkit.TriangulatorPolygon_Delaunay(item));
            }
            List<Triangle3d> list2 = new List<Triangle3d>();
            foreach (var cli in list)
            {
                list2.AddRange(GetCuttingTriangle3ds(cli, prism));
            }
            return list2.ToArray();
        }
        
        /// <summary>
        /// Builds a new geometry from the prism-cut triangles, with faces produced by ToPolygon3ds.
        /// </summary>
        public static PolygonGeometry3d GetCuttingPolygonGeometry3d(this PolygonGeometry3d pgeo, Prism prism)
        {
            Triangle3d[] tris = GetCuttingTriangle3ds(pgeo, prism);
            PolygonGeometry3d result = new PolygonGeometry3d();
            result.ListPolygon3d.AddRange(TriangleToolkit.ToPolygon3ds(tris));
            return result;
        }
        /// <summary>
        /// After cutting along the hole's section lines, removes every three-point face whose
        /// sample point is inside the hole. Faces with any other point count are kept.
        /// </summary>
        public static PolygonGeometry3d Cut_Remove(this PolygonGeometry3d pgeo, Prism hole)
        {
            PolygonGeometry3d result = GetCuttingPolygonGeometry3d(pgeo, hole);
            result.RemoveAllFace((Polygon3d pol) => {
                if (pol.Points.Count == 3)
                {
                    Triangle3d tri = new Triangle3d(pol.Points[0], pol.Points[1], pol.Points[2]);
                    return hole.IsPointIn(TriangleToolkit.GetOnePointInCloud(tri));
                }
                return false;
            });
            return result;
        }

        /// <summary>
        /// Collects the plane's crossings with every distinct mesh edge. Fewer than three crossings
        /// returns false, with the input as the only result. Otherwise the crossings are
        /// triangulated in the plane as a cap, and each cap triangle plus its back-facing copy goes
        /// to both halves. Existing faces go whole to one half by centre of gravity: above the
        /// plane to the first, otherwise to the second.
        /// </summary>
        [Obsolete("不要使用  尚未实现")]
        public static bool Cut_Split(this PolygonGeometry3d pgeo, Plane3d plan, out PolygonGeometry3d[] result)
        {
            HashSet<Point3d> set = new HashSet<Point3d>();
            LineSegment3d[] lines = GeometryToolkit.GetAllSide(pgeo);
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
                result = new PolygonGeometry3d[]{ pgeo };
                return false;
            }
            //三角化平面
            Triangle3d[] tris = DelaunayToolkit.BuildingTriangle3d(points, plan);
            List<Polygon3d> list0 = new List<Polygon3d>();
            List<Polygon3d> list1 = new List<Polygon3d>();
            foreach (var t in tris)
            {
                Polygon3d pol = TriangleToolkit.ToPolygon3d(t);
                list0.Add(pol);
                list1.Add(Polygon3dToolkit.CreateBack(pol));
            }

            PolygonGeometry3d pgeo0 = new PolygonGeometry3d();
            PolygonGeometry3d pgeo1 = new PolygonGeometry3d();
            foreach (var cli in pgeo.ListPolygon3d)
            {
                Point3d gc = Polygon3dToolkit.GetCentreOfGravity(cli);
                if (PlaneToolkit.IsPointAbove(plan, gc))
                {
                    pgeo0.AddPolygonFace(cli);
                }
                else
                {
                    pgeo1.AddPolygonFace(cli);
                }
            }
            // Both halves receive the same cap polygon objects from list0 and list1, not separate
            // copies.
            pgeo0.ListPolygon3d.AddRange(list0);
            pgeo0.ListPolygon3d.AddRange(list1);


            pgeo1.ListPolygon3d.AddRange(list0);
            pgeo1.ListPolygon3d.AddRange(list1);

            result = new PolygonGeometry3d[]{ pgeo0,pgeo1};
            return true;
        }
    }
}
