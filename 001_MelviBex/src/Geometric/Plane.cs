/*
 * Represents a plane in point-normal form and finds where a ray meets it.
 */
using MelviBex.Common;
using MelviBex.Geometric;
using MelviBex.Geometric.Line;
using System;


namespace MelviBex.Geometric
{
    /// <summary>
    /// 平面的点法式
    /// </summary>
    public class Plane
    {
        public Vector3d normal;
        public Point3d origin;

        /// <summary>
        /// This is the constant d of the plane equation n·x = d, computed from the stored point.
        /// </summary>
        public double distance { get { return Vector3d.Dot(this.origin, this.normal); } }

        public Plane( Point3d origin,Vector3d normal)
        {
            this.origin = origin;
            this.normal = normal;
        }

        /// <summary>
        /// Solves origin + t·direction on the plane for t, and returns null when t is negative
        /// because the plane lies behind the ray. For the plane z = 0 with normal (0,0,1) and a ray
        /// from (0,0,5) along (0,0,-1), t = -5/-1 = 5 and the hit point is (0,0,0).
        /// </summary>
        public Point3d Ray3Intersection(Ray3 Ray3 )
        {
            Point3d rs;
   
            double t = Vector3d.Dot(normal, origin - Ray3.origin) / Vector3d.Dot(normal, Ray3.direction);
            if (t < 0)
            {
                return null;
            }
            rs = Ray3.origin + Ray3.direction * t;

            return rs;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if(obj is Plane)
            {
                Plane o = obj as Plane;
                // Two planes are equal when their d values are within 1e-6 of each other and
                // isSameDirection accepts their normals.
                return (Math.Abs(this.distance - o.distance) < 1e-6 &&
                    Vector3d.isSameDirection(this.normal, o.normal)
                    );
            }
            return false;
        }
    }
}
