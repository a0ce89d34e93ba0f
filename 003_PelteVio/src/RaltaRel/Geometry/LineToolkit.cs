using RaltaRel.Common;
using System.Collections.Generic;
using System;
using System.Linq;

namespace RaltaRel.Geometry
{
    public static class LineToolkit
    {
        /// <summary>
        /// 获得平面内所有直线的交点集合
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static Point3d[] GetAllIntersectionOfLines(Line3d[] lines)
        {
            // Each unordered pair is tested twice, once in each order, so a crossing usually
            // appears twice in the result; duplicates are not removed.
            List<Point3d> ret = new List<Point3d>();
            foreach (Line3d line in lines)
            {
                foreach (Line3d testLine in lines)
                {
                    // Skips only the same element under ==, so two equal lines held as separate
                    // entries are still paired with each other.
                    if (testLine == line) continue;

                    Vector3d p1;
                    Vector3d p2;
                    if (MathToolkit.ClosestPointsOnTwoLines(out p1, out p2, line, testLine))
                    {
                        // Only the closest point on the outer line is kept; the matching point on
                        // the other line is dropped.
                        ret.Add(p1);
                    }
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// 获得平面内所有线段的交点集合
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static Point3d[] GetAllIntersectionOfLineSegments(LineSegment3d[] lines)
        {
            // Same pairing as for lines: both orders of every pair are tested, so one crossing can
            // be added twice.
            List<Point3d> ret = new List<Point3d>();
            foreach (LineSegment3d line in lines)
            {
                foreach (LineSegment3d testLine in lines)
                {
                    if (testLine == line) continue;

                    Vector3d p1;
                    Vector3d p2;
                    // Only pairs the closest-point routine accepts add a point, and that point
                    // lies on the outer segment.
                    if (MathToolkit.ClosestPointsOnTwoLineSegments(out p1, out p2, line,testLine ))
                    {
                        ret.Add(p1);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// return the intersect point
        /// return null if the lines do not intersect
        /// </summary>
        /// <param name="line"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static Point3d? GetIntersectionOfLines(this Line3d line, Line3d other)
        {
            Vector3d intersection;
            if (MathToolkit.LineLineIntersection(out intersection, line.P0, line.Direction, other.P0, other.Direction))
            {
                return intersection;
            }

            return null;
        }
        /// <summary>
        /// return the intersect point
        /// return null if the segment does not meet the line
        /// </summary>
        /// <param name="lineseg"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static Point3d? GetIntersectionOfLine(this LineSegment3d lineseg, Line3d other)
        {
            Line3d line = lineseg.Line;
            Vector3d intersection;
            if (MathToolkit.LineLineIntersection(out intersection, line.P0, line.Direction, other.P0, other.Direction))
            {
                // The crossing is computed on the infinite supporting line, so it is kept only
                // when it falls within the segment, with a 2e-05 tolerance.
                if (lineseg.IsPointOn(intersection, 2e-05))
                {
                    return intersection;
                }
                return null;
            }

            return null;
        }
        /// <summary>
        /// return the intersect point
        /// return null if the segments do not intersect
        /// </summary>
        /// <param name="lineseg"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static Point3d? GetIntersectionOfLineSegments(this LineSegment3d lineseg, LineSegment3d other)
        {
            Line3d line = lineseg.Line;
            Line3d otherLine = other.Line;
            var p = GetIntersectionOfLines(line, otherLine);
            if (p != null)
            {
                // The point must lie on both segments; a crossing of the supporting lines beyond
                // either end gives null.
                if (lineseg.IsPointOn(p.Value, 2e-05) &&
                    other.IsPointOn(p.Value, 2e-05))
                {
                    return p;
                }
            }

            return null;
        }


        /// <summary>
        /// Determine if the line has two distinct points
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool IsLine3d(this Line3d line)
        {
            return line.P0 != line.P1;
        }

        /// <summary>
        /// Determine if the line segment has two distinct end points
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool IsLineSegment3d(this LineSegment3d line)
        {
            return line.Start != line.End;
        }

        /// <summary>
        /// Determine if the two lines are the same
        /// </summary>
        /// <param name="line"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static bool IsSameWith(this Line3d line, Line3d other)
        {
            // Both defining points of the other line must lie on this line within 2e-05, so
            // opposite directions still count as the same line.
            return line.IsPointOn(other.P0, 2e-05)
                && line.IsPointOn(other.P1, 2e-05);
        }

        /// <summary>
        /// Determine if the two line segments are the same
        /// Defaults to the same direction
        /// </summary>
        /// <param name="line"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static bool IsSameWith(this LineSegment3d line, LineSegment3d other)
        {
            if (other == null)
            {
                return false;
            }

            // Start must match Start and End must match End, so a segment and its reverse are not
            // the same.
            return other.Start.Equals(line.Start) && other.End.Equals(line.End);
        }


        /// <summary>
        /// Create a line moved by the offset
        /// </summary>
        /// <param name="line"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Line3d CreateOffset(this Line3d line, Vector3d offset)
        {
            return new Line3d(line.P0 + offset, line.P1 + offset);
        }

        public static Line2d CreateOffset(this Line2d line, Vector2d offset)
        {
            return new Line2d(line.P0 + offset, line.P1 + offset);
        }

        public static LineSegment2d CreateOffset(this LineSegment2d line, Vector2d offset)
        {
            return new LineSegment2d(line.Start + offset, line.End + offset);
        }
    }
}
