/*
 * Point-on-boundary, point-inside, convexity and triangulation checks on 2D polygons. The first
 * three are offered over a raw vertex array and as Polygon2d extensions that pass
 * Points.ToArray(). Vertices are read as a closed ring in which each vertex pairs with the one
 * before it, and the first vertex wraps to the last.
 */
using RaltaRel.Common;
using System;
using System.Collections.Generic;

namespace RaltaRel.Geometry
{
    public static class Polygon2dToolkit
    {
        public static bool IsPointOn(Point2d Point2f, params Point2d[] vertexs)
        {
            int count = vertexs.Length;
            // j trails i starting from the last index, so the closing edge is checked first. An
            // empty array gives false.
            for (int i = 0, j = count - 1; i < count; j = i, i++)
            {
                Point2d piTmp = vertexs[i];
                Point2d pjTmp = vertexs[j];

                var xListX = Point2d.DistanceOf(Point2f, piTmp);
                var xListY = Point2d.DistanceOf(Point2f, pjTmp);

                // P is on segment vi–vj when its distances to the two ends add up to the segment
                // length. Example: edge (0,0)–(2,0) with P=(1,0) gives 1+1=2, true, while P=(1,1)
                // gives about 2.83, false.
                var addResult = xListX + xListY;
                var dsd = Point2d.DistanceOf(piTmp, pjTmp);
                if (Math.Abs(addResult - dsd) < 2e-07)
                {
                    return true;
                }
            }
            return false;

        }

        public static bool IsPointOn(this Polygon2d polygon2d , Point2d Point2f)
        {
            return IsPointOn(Point2f, polygon2d.Points.ToArray()); 
        }
        public static bool IsPointOnSide(this Polygon2d polygon,Point2d  Point)
        {
            foreach(var i in GetAllSide(polygon))
            {
                if (i.IsPointOn(Point))
                {
                    return true; 
                }
            }
            return false;
        }

        public static bool IsPointIn(Point2d Point2f,params Point2d[] vertexs)
        {

            double PosX = Point2f.X;
            double PosY = Point2f.Y;
            int count = vertexs.Length;
            bool bInPoly = false;
            for (int i = 0, j = count - 1; i < count; j = i, i++)
            {
                // An edge counts only if it straddles y=PosY, with one end strictly below and the
                // other at or above, so equal Y values never reach the division. Square
                // (0,0),(2,0),(2,2),(0,2) with P=(1,1): only edge (0,0)–(0,2) toggles, so the
                // result is true.
                if (
                    (((vertexs[i].Y < PosY) && (vertexs[j].Y >= PosY)) ||
                     ((vertexs[j].Y < PosY) && (vertexs[i].Y >= PosY))) &&
                    ((vertexs[i].X <= PosX) || (vertexs[j].X <= PosX)))
                {
                    bInPoly ^=
                        (vertexs[i].X + (PosY - vertexs[i].Y) / (vertexs[j].Y - vertexs[i].Y) *
                         (vertexs[j].X - vertexs[i].X) < PosX);
                }
            }
            return bInPoly;

        }
        public static bool IsPointIn(this Polygon2d polygon, Point2d point)
        {
            return IsPointIn(point, polygon.Points.ToArray()); 
        }
        //判断凸多边形
        public static bool IsConvex(params Point2d[] vertexs)
        {
            for (int i = 0; i < vertexs.Length; ++i)
            {
                // Adding the length keeps next-1 non-negative; for i=0 with 4 vertices, pre=3,
                // cur=0, next=1. The first vertex failing IsPointInLeft returns false, and an
                // empty array returns true.
                int next = i + vertexs.Length;
                int curI = next % vertexs.Length;
                int preI = (next - 1) % vertexs.Length;
                int nextI = (next + 1) % vertexs.Length;

                LineSegment2d dsd = new LineSegment2d(vertexs[preI], vertexs[curI]);
                Point2d target = vertexs[nextI];

                var result = dsd.Line.IsPointInLeft(target);

                if (!result)
                {
                    return false;

                }
            }
            return true;
        }
        public static bool IsConvex(this Polygon2d polygon )
        {
            return IsConvex(polygon.Points.ToArray());
        }

     
        public static Triangle2d[] TriangulatorPolygon_Delaunay(this Polygon2d polygon2)
        {
            if(polygon2 == null)
            {
                return new Triangle2d[0]; 
            }

            List<Triangle2d> ts = new List<Triangle2d>();

            foreach (var i in DelaunayToolkit.BuildingTriangle2d(polygon2.Points.ToArray()))
            {

                // Only triangles whose GetOnePointInCloud point passes IsPointIn are kept.
                if (IsPointIn(polygon2, i.GetOnePointInCloud()))
                {
                    ts.Add(i);
                }
            }

            return ts.ToArray(); 


        }

        public static LineSegment2d[] GetAllSide(this Polygon2d polygon2)
        {
            List<LineSegment2d> rets = new List<LineSegment2d>();
            var preI = (polygon2.Points.Count - 1);
            for (int i = 0; i < polygon2.Points.Count; i++)
            {
                // Side 0 runs from Points[0] back to the last point.
                var nl = new LineSegment2d(polygon2.Points[i], polygon2.Points[preI]);
                rets.Add(nl);
                preI = i;
            }



            return rets.ToArray(); 
        }

    }
}
