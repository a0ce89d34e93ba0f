/*
 * Extension methods on Plane3d that intersect the plane with lines, segments, rays and prisms, and
 * that classify points against it. The intersections build on one another: LineSegmentIntersection
 * filters LineIntersection's infinite-line hit by the segment, and GetIntersectWith runs that over
 * each prism side. Point-on tests use SignedDistancePlanePoint with a 2e-08 tolerance, while
 * segment membership uses 2e-05. GetOneDirectionOnPlan projects random points onto the plane until
 * one yields a usable in-plane unit vector.
 */
using System;
using RaltaRel.Common;
using System.Collections.Generic;

namespace RaltaRel.Geometry
{
    public static class PlaneToolkit
    {
        /// <summary>
        /// link point la and lb,line-Plane intersect
        /// </summary>
        /// <param name="this"></param>
        /// <param name="la"></param>
        /// <param name="lb"></param>
        /// <returns></returns>
        public static Point3d? LineIntersection(this Plane3d @this, Point3d la, Point3d lb)
        {
            var u = lb - la;

            // a/b is the parameter t from la toward lb where the line meets the plane, and t is
            // not clamped, so the point can lie beyond either end. Example: plane through the
            // origin with normal (0,0,1), la=(0,0,2), lb=(0,0,1): a=-2, b=-1, t=2, giving (0,0,0).
            var a = Vector3d.Dot(@this.Position - la, @this.Normal);
            var b = Vector3d.Dot(u, @this.Normal);

            // Only an exactly zero b counts as parallel, so a line lying in the plane also returns
            // null, and a nearly parallel line gives a very large t.
            if (a.Equals(0) && b.Equals(0))
            {
                return null;
            }
            if (b.Equals(0))
            {
                return null;
            }
            // 计算交点坐标
            return la + u * (a / b);


        }
        public static Point3d? LineIntersection(this Plane3d @this,Line3d line)
        {
            
            return LineIntersection(@this , line.P0,line.P1); 
        }
        /// <summary>
        /// Return null if not inter
        /// </summary>
        /// <param name="this"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static Point3d? LineSegmentIntersection(this Plane3d @this, LineSegment3d line)
        {
            var interP = LineIntersection(@this, line.Line);
            if (interP != null)
            {
                // The line hit is kept only if it lies on the segment within 2e-05, a looser
                // tolerance than the plane's 2e-08.
                if (line.IsPointOn(interP.Value, 2e-05))
                {
                    return interP;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// return null if dont
        /// </summary>
        /// <param name="this"></param>
        /// <param name="la"></param>
        /// <param name="direct"></param>
        /// <returns></returns>
        public static Point3d? RayIntersection(this Plane3d @this, Point3d la, Vector3d direct)
        {
            var u = direct;
            var a = Vector3d.Dot(@this.Position - la, @this.Normal);
            var b = Vector3d.Dot(u, @this.Normal);

            if (a.Equals(0) && b.Equals(0))
            {
                return null;
            }
            if (b.Equals(0))
            {
                return null;
            }


            // Same t as LineIntersection, but the point is kept only if it lies ahead of la along
            // direct, so hits behind the ray origin give null.
            var p = la + u * (a / b);
            var dir = p - la;
            if (Vector3d.IsSimilarDirection(direct, dir))
            {
                return p;
            }
            return null;
        }



        /// <summary>
        /// Point to plane signed distance
        /// Calculates the point to plane signed distance
        /// </summary>
        /// <param name="this"></param>
        /// <param name="p"></param>
        /// <returns>
        /// Point to plane signed distance,negative mean the point at below the plane
        /// positive mean the point at up to plane
        /// </returns>
        public static double SignedDistancePlanePoint(this Plane3d @this, Point3d p)
        {
            return MathToolkit.SignedDistancePlanePoint(@this.Normal, @this.Position, p);
        }

        public static bool IsPointOn(this Plane3d @this, Point3d p ,double deviation = 2e-08)
        {
            return  Math.Abs(SignedDistancePlanePoint(@this, p)) < deviation;
        }
        public static bool IsSame(this Plane3d @this,Plane3d plane)
        {
            // The planes match when their normals are parallel and this plane's Position lies on
            // the other plane within 2e-08.
            if(Vector3d.IsParallel(plane.Normal,@this.Normal))
            {
                if(IsPointOn(plane,@this.Position,2e-08))
                {
                    return true; 
                }
            }
            return false;
        }

        public static bool IsLineOn(this Plane3d @this,Point3d ll,Point3d lr)
        {
            return IsPointOn(@this, ll, 2e-08)
                && IsPointOn(@this, lr, 2e-08);
        }




        public static Point3d[] GetAllPoint3dOnPlane3d(this Plane3d @this,Point3d[] points)
        {
            List<Point3d> ret = new List<Point3d>(); 
            foreach(var p in points)
            {
                if(IsPointOn(@this,p,2e-08))
                {
                    ret.Add(p);
                }
            }
            return ret.ToArray(); 
        }

        public static Polygon3d GetIntersectWith(this Plane3d plan, Prism prism)
        {

            var ls = prism.GetAllSide();

            var p = new Polygon3d();
            foreach (var l in ls)
            {
                // Hits are added in side order and are neither deduplicated nor sorted around the
                // plane.
                var xp = plan.LineSegmentIntersection(l);
                if (xp.HasValue)
                {
                    p.Points.Add(xp.Value);
                }
            }

            // Fewer than three hits cannot form a polygon, so a plane that misses the prism or
            // only grazes it gives null.
            if(p.Points.Count < 3)
            {
                return null; 
            }

            return p;
        }


        public static Point3d ProjectPointOnPlane(this Plane3d plan,Point3d p)
        {
            return MathToolkit.ProjectPointOnPlane(plan.Normal, plan.Position, p) ; 
        }

        public static bool IsPointAbove(this Plane3d plan,Point3d p)
        {
            // This uses the direction from Position to p, not the signed distance, so the result
            // rests on how IsSimilarDirection judges the angle to the normal.
            var v = (p - plan.Position);
            var normal = plan.Normal; 
            return Vector3d.IsSimilarDirection(v, normal); 
        }

        /// <summary>
        /// 随机获得平面上的一个方向
        /// </summary>
        /// <returns></returns>
        public static Vector3d GetOneDirectionOnPlan(this Plane3d plan,double distance = 200)
        {

            while (true)
            {
                var randomPoint = Vector3d.CreateRandom();
                var vp = ProjectPointOnPlane(plan, (Point3d)randomPoint);


                var randomD = (vp - plan.Position);
                // A projection within 2e-07 of Position gives no usable direction, so it is
                // retried.
                var randomL = vp.DistanceTo(plan.Position);
                if (randomL < 2e-07)
                {
                    continue;
                }
                // The offset is scaled to twice distance. With distance 200 and randomL 0.5,
                // extendZoom is 400 and the offset length is 0.5*400*2=400.
                var extendZoom = distance / randomL;
                var fakeP = plan.Position + (randomD * extendZoom * 2);
                var fakeVp = plan.ProjectPointOnPlane(fakeP);

                var fakepL = fakeVp.DistanceTo(plan.Position);
                // The scaled point is projected again and retried unless it is still at least
                // distance from Position.
                if (fakepL < distance)
                {
                    continue;
                }
                return (fakeVp - plan.Position).normalized;


            }
        }
    }
}
