/*
 * A straight wall: a 2D centre segment plus a thickness. Properties derive its side normals, side
 * lines and centre points from the segment's Line. Four static searches find the other walls in an
 * array that share an end point with a given wall, by comparing start or end points. The WallShape
 * direction and thickness members are not supported here.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.ToolkitExtension
{
    public class WallLine : WallShape
    {
        public LineSegment2d line;
        public double thickness;

        public WallLine() { }

        /// <summary>
        /// 和墙方向垂直的法向（向左）
        /// </summary>
        public Vector2d normal_left
        {
            // The unit left normal scaled to half the thickness; for thickness 0.2 its length is
            // 0.1.
            get { return this.line.Line.Normal_Left.normalized * (thickness / 2); }
        }

        public Vector2d normal_right
        {
            get { return this.line.Line.Normal_Right.normalized * (thickness / 2); }
        }

        /// <summary>
        /// 墙的左侧边线
        /// </summary>
        public Line2d line_left
        {
            // The normal is renormalised before scaling, so the side line lies thickness/2 from
            // the centre line, for example 0.1 for thickness 0.2.
            get { return line.Line.CreateOffset(

                this.normal_left.normalized * thickness / 2
                

                );}
        }

        public Line2d line_right
        {
            get { return this.line.Line.CreateOffset(this.normal_right.normalized * thickness / 2); }
        }

        public Point2d point_center
        {
            get { return (this.line.P1 + this.line.P2) / 2; }
        }

        public Point2d point_center_left
        {
            // Adds half of the half-thickness normal, so this point is a quarter of the thickness
            // from the centre: 0.05 for thickness 0.2.
            get { return this.point_center + this.normal_left / 2; }
        }
        public Point2d point_center_right
        {
            get { return this.point_center + this.normal_right / 2; }
        }

        /// <summary>
        /// The four searches differ only in which end of wallLines[index] they take and which end
        /// of the other walls must equal it; here both are starts. The wall itself is skipped by
        /// reference, so a separate object with the same segment is still returned, and an empty
        /// result means no other wall meets that end.
        /// </summary>
        public static WallLine[] SearchAllStartExceptStart(WallLine[] wallLines, Int32 index)
        {
            var curLine = wallLines[index];
            var curPoint = curLine.line.Start;
            List<WallLine> wallLinesL = new List<WallLine>();
            foreach (var l in wallLines)
            {
                if (l == curLine)
                    continue;
                if (l.line.Start == curPoint)
                    wallLinesL.Add(l);
            }
            return wallLinesL.ToArray();
        }

        /// <summary>
        /// Matches the current wall's start against the other walls' end points.
        /// </summary>
        public static WallLine[] SearchAllStartExceptEnd(WallLine[] wallLines, Int32 index)
        {
            var curLine = wallLines[index];
            var curPoint = curLine.line.Start;
            List<WallLine> wallLinesL = new List<WallLine>();
            foreach (var l in wallLines)
            {
                if (l == curLine)
                    continue;
                if (l.line.End == curPoint)
                    wallLinesL.Add(l);
            }
            return wallLinesL.ToArray();
        }

        /// <summary>
        /// Matches the current wall's end against the other walls' start points.
        /// </summary>
        public static WallLine[] SearchAllEndExceptStart(WallLine[] wallLines, Int32 index)
        {
            var curLine = wallLines[index];
            var curPoint = curLine.line.End;
            List<WallLine> wallLinesL = new List<WallLine>();
            foreach (var l in wallLines)
            {
                if (l == curLine)
                    continue;
                if (l.line.Start == curPoint)
                    wallLinesL.Add(l);
            }
            return wallLinesL.ToArray();
        }

        /// <summary>
        /// Matches the current wall's end against the other walls' end points.
        /// </summary>
        public static WallLine[] SearchAllEndExceptEnd(WallLine[] wallLines, Int32 index)
        {
            var curLine = wallLines[index];
            var curPoint = curLine.line.End;
            List<WallLine> wallLinesL = new List<WallLine>();
            foreach (var l in wallLines)
            {
                if (l == curLine)
                    continue;
                if (l.line.End == curPoint)
                    wallLinesL.Add(l);
            }
            return wallLinesL.ToArray();
        }

        public override Vector2d GetDirection(Vector2d origin)
        {
            // Always throws, so a WallLine cannot answer the WallShape direction or thickness
            // queries; read line and thickness directly instead.
            throw new NotSupportedException();
        }

        public override double GetThickness()
        {
            throw new NotSupportedException();
        }
    }
}
