/*
 * Declares a serializable three-dimensional convex polygon class with no data yet.
 */
using System;
using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// 三维凸多边形
    /// </summary>
    [Serializable]
    public class ConvexPolygon3
    {

        public ConvexPolygon3() {
        }
        
    }
}
