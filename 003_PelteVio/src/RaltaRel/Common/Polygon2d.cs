using System;
using System.Collections.Generic;

namespace RaltaRel.Common
{
    /// <summary>
    /// 2D polygon; the closing side from the last point back to the first is implied.
    /// </summary>
    [Serializable]
    public class Polygon2d
    {
        public List<Point2d> Points = new List<Point2d>();

        public Polygon2d() { }

        public Polygon2d(params Point2d[] points)
        {
            Points.AddRange(points);
        }

        public Polygon2d(IEnumerable<Point2d> points)
        {
            Points.AddRange(points);
        }

        public override string ToString() { return "Polygon2d:" + string.Join(",", Points); }
    }
}
