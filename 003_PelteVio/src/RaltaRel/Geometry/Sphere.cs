/*
 * Represents a sphere by its centre and radius and answers two point queries: strictly inside, or
 * within a tolerance of the surface.
 */
using System;
using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// 球体对象
    /// </summary>
    [Serializable]
    public class Sphere:Geometry3d
    {
        /// <summary>
        /// 球体半径
        /// </summary>
        private double r;
        /// <summary>
        /// 球心
        /// </summary>
        private Point3d origin;

        /// <summary>
        /// 球体创建函数
        /// </summary>
        public Sphere(Point3d origin , double r, int subdivide = 32)
        {
            Origin = origin;
            R = r;
        }

        public double R { get { return r; } set { r = value; } }

        public Point3d Origin { get { return origin; } set { origin = value; } }

        public bool IsPoint3dIn(Point3d Point3d)
        {
            // Strict less-than, so a point exactly at distance r is not inside.
            return Point3d.DistanceOf(Point3d, Origin) < r;
        }

        public bool IsPoint3dOnSide(Point3d Point3d , double deviation = 0.0000002)
        {
            // Compares the gap between distance and radius to the tolerance: with r = 1, a
            // distance of 1.0000001 differs by 1e-7 < 2e-7 and counts as on the surface. A point
            // at 0.9999999 passes both this test and IsPoint3dIn.
            return System.Math.Abs(Point3d.DistanceOf(Point3d, Origin)-r)<deviation;
        }
    }
}
