/*
 * Computes 2D angles, one at a shared start point and one between two lines via Line2d.
 */
using RaltaRel.Common;
using System;

namespace RaltaRel.Geometry
{
    public static class GeometryTools
    {
        /// <summary>
        /// 計算兩向量夾角
        /// </summary>
        public static double GetAngleBetweenVectors(Point2d startPoint, Point2d vector1end, Point2d vector2end)
        {
            double vector1x = vector1end.X - startPoint.X;
            double vector1y = vector1end.Y - startPoint.Y;
            double vector2x = vector2end.X - startPoint.X;
            double vector2y = vector2end.Y - startPoint.Y;
            // Arccos of the normalized dot product, in degrees from 0 to 180. Example: start (0,0)
            // with ends (1,0) and (0,1) gives dot 0 and 90. A zero-length vector makes the ratio
            // 0/0, so the result is NaN.
            double angle = Math.Acos((vector1x * vector2x + vector1y * vector2y) / (Math.Sqrt(vector1x * vector1x + vector1y * vector1y) * Math.Sqrt(vector2x * vector2x + vector2y * vector2y))) * 180 / Math.PI;
            return angle;
        }
        /// <summary>
        /// 計算線段交角
        /// </summary>
        public static double GetAngleBetweenLines(Point2d a1, Point2d a2, Point2d b1, Point2d b2)
        {
            Line2d lineA = Line2d.FromPoints(a1, a2);
            Line2d lineB = Line2d.FromPoints(b1, b2);
            return lineA.GetAngleBetweenLines(lineB);
        }
      

    }
}
