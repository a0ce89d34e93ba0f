using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Planar 3D polygon. Normal is the one set explicitly, or else follows the point order by the
    /// right-hand rule (Newell's method), so counter-clockwise seen from the front gives a normal
    /// toward the viewer.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Polygon3d
    {
        [DataMember] public List<Point3d> Points = new List<Point3d>();
        [DataMember] Vector3d? normal;

        public Polygon3d() { }

        public Polygon3d(params Point3d[] points)
        {
            Points.AddRange(points);
        }

        public Polygon3d(IEnumerable<Point3d> points, Vector3d normal)
        {
            Points.AddRange(points);
            this.normal = normal;
        }

        public Vector3d Normal
        {
            get { return normal ?? ComputeNormal(Points); }
            set { normal = value; }
        }

        /// <summary>
        /// Unit normal of the point loop by Newell's method; zero for fewer than three points or a
        /// degenerate loop.
        /// </summary>
        public static Vector3d ComputeNormal(IList<Point3d> points)
        {
            Vector3d n = Vector3d.zero;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i, i++)
            {
                Point3d a = points[j], b = points[i];
                n.x += (a.y - b.y) * (a.z + b.z);
                n.y += (a.z - b.z) * (a.x + b.x);
                n.z += (a.x - b.x) * (a.y + b.y);
            }
            return n.normalized;
        }

        public override string ToString() { return "Polygon3d:" + string.Join(",", Points); }
    }
}
