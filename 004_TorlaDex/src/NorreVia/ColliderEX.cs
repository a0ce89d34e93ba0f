/*
 * Estimates a collider's surface normal where a sight ray hits it, returning null when the ray
 * misses within maxDistance. Three extra rays, started 0.1 units off the sight origin along world
 * z, y and x, aim at one point beyond the surface; their hits form a small triangle, and the cross
 * product of two non-parallel edges gives the normal, flipped to face back along the sight ray. If
 * any extra ray misses, the first hit's own normal is returned. The cross product is not
 * normalized, so its length follows the triangle's size.
 */
using UnityEngine;

namespace NorreVia
{
    public static class ColliderEX
    {
        public static Vector3? GetNormalOnPoint(this Collider collider,Ray sight,float maxDistance=1000)
        {
            RaycastHit hit1;
            //发出射线
            if (!collider.Raycast(sight,out hit1,maxDistance))
            {
                return null;
            }
            //用射线碰到的物体面上的点来往后选择一个度数 用来判断正确的法向量
            Vector3 len = hit1.point - sight.origin;
            // The point 100 units past the hit along the sight direction; all three offset rays
            // aim at it, so they cross the surface close to hit1.point.
            Vector3 hit = hit1.point + len.normalized * 100f;
            Vector3 p1 = sight.origin + new Vector3(0, 0, 0.1f);
            Vector3 p2 = sight.origin + new Vector3(0, 0.1f, 0);
            Vector3 p3 = sight.origin + new Vector3(0.1f, 0, 0);
            Vector3 v1 = hit - p1;
            Vector3 v2 = hit - p2;
            Vector3 v3 = hit - p3;
            Ray ray1 = new Ray(p1, v1);
            Ray ray2 = new Ray(p2, v2);
            Ray ray3 = new Ray(p3, v3);
            RaycastHit hitInfo1;
            bool got1 = collider.Raycast(ray1, out hitInfo1,maxDistance);
            RaycastHit hitInfo2;
            bool got2 = collider.Raycast(ray2, out hitInfo2,maxDistance);
            RaycastHit hitInfo3;
            bool got3 = collider.Raycast(ray3, out hitInfo3,maxDistance);
            // An offset ray missed near an edge; use the sight hit's own normal instead.
            if (!(got1 && got2 && got3))
            {
                return hit1.normal;
            }
            Vector3 a = hitInfo2.point - hitInfo1.point;
            Vector3 b = hitInfo3.point - hitInfo1.point;
            Vector3 c = hitInfo2.point - hitInfo3.point;
            Debug.DrawLine(hitInfo2.point, hitInfo1.point);
            Debug.DrawLine(hitInfo3.point, hitInfo1.point);
            Debug.DrawLine(hitInfo2.point, hitInfo3.point);
            Debug.DrawLine(ray1.origin, hit, Color.black);
            Debug.DrawLine(ray2.origin, hit, Color.black);
            Debug.DrawLine(ray3.origin, hit, Color.black);

            // An angle strictly between 0 and 180 means the edges aren't parallel, so their cross
            // product is nonzero. Example: hits (0,0,0), (1,0,0), (0,1,0) give a=(1,0,0),
            // b=(0,1,0), angle 90, cross (0,0,1); with sight direction (0,0,1) that is flipped to
            // (0,0,-1).
            float aXB = Vector3.Angle(a, b);
            float aXC = Vector3.Angle(a, c);
            float bXC = Vector3.Angle(b, c);
            Vector3 aXBV = Vector3.Cross(a, b);
            Vector3 aXCV = Vector3.Cross(a, c);
            Vector3 bXCV = Vector3.Cross(b, c);
            if (aXB > 0 && aXB < 180f)
            {
                if (Vector3.Angle(sight.direction, aXBV) < 90f)
                {
                    return -aXBV;
                }
                return aXBV;
            }
            else if (aXC > 0 && aXC < 180f)
            {
                if (Vector3.Angle(sight.direction, aXCV) < 90f)
                {
                    return -aXCV;
                }
                return aXCV;
            }
            else if (bXC > 0 && bXC < 180f)
            {
                if (Vector3.Angle(sight.direction, bXCV) < 90f)
                {
                    return -bXCV;
                }
                return bXCV;
            }
            else
            {
                // Reached only when every edge pair is parallel, that is, when the three hit
                // points are collinear.
                throw new System.Exception("没有找到   法向量");
            }
        }
    }
}
