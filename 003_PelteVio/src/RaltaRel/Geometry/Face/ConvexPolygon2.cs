/*
 * Declares a serializable two-dimensional convex polygon class with no data yet.
 */
using System;
using RaltaRel.Common;
using RaltaRel.Geometry;

namespace RaltaRel.Geometry.Face
{
    /// <summary>
    /// 二维凸多边形
    /// </summary>
    [Serializable]
    public class ConvexPolygon2
    {
        public ConvexPolygon2() { }
    }
}
