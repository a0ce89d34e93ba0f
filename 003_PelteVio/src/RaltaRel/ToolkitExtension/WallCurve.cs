/*
 * A wall shape whose centre line is a polyline of 2D points with one thickness; for either end
 * point, GetDirection gives the direction of the end segment, pointing into the wall.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;
using System.Collections.Generic;

namespace RaltaRel.ToolkitExtension
{
    public class WallCurve : WallShape
    {
        public List<Point2d> szPoint;
        public double thickness;

        public WallCurve()
        {

        }

        public override Vector2d GetDirection(Vector2d origin)
        {
            Vector2d re = Vector2d.zero;
            // origin must equal an end point exactly, and the first point is tested first, so a
            // closed curve gets the start segment. Any other point is logged and yields the zero
            // vector. At least two points are needed.
            if (origin.Equals(szPoint[0]))
                re = (Vector2d)(szPoint[1] - szPoint[0]);
            else if (origin.Equals(szPoint[szPoint.Count - 1]))
                re = (Vector2d)(szPoint[szPoint.Count - 2] - szPoint[szPoint.Count - 1]);
            else
            {
                Debuger.Log("传入值并非曲线头尾点");
            }
            return re;
        }

        public override double GetThickness()
        {
            return thickness;
        }
    }
}
