// Stand-ins for UnityEngine's Collider, BoxCollider, RaycastHit and Physics: Collider.Raycast intersects a ray
// with the collider's own shape (a box in the object's local space, scaled and rotated with it);
// Physics.Raycast gives the nearest hit of the enabled colliders on the scene's active objects, RaycastAll
// every hit (in no set order, as the engine documents), OverlapBox the colliders whose box (a BoxCollider's
// own oriented box, another collider's bounds) meets the given oriented box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>True when the ray meets this collider within maxDistance; hitInfo then holds the nearest hit.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy || !Intersect(ray, out hitInfo) || hitInfo.distance > maxDistance) return false;
            hitInfo.collider = this;
            return true;
        }
        internal virtual bool Intersect(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        /// <summary>Slab test in the box's local space; the hit is moved back to world space.</summary>
        internal override bool Intersect(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            Vector3 e = size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, ei = i == 0 ? e.x : i == 1 ? e.y : e.z;
                if (Math.Abs(di) < 1e-9f) { if (oi < -ei || oi > ei) return false; continue; }
                float t1 = (-ei - oi) / di, t2 = (ei - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            float t = tMin; // a ray that starts inside the box does not hit it, as in the engine
            if (t < 0 || axis < 0) return false;
            Vector3 local = o + d * t;
            Vector3 n = Vector3.zero;
            float sign = (axis == 0 ? local.x : axis == 1 ? local.y : local.z) < 0 ? -1 : 1;
            if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
            hit.point = transform.TransformPoint(local + center);
            hit.normal = transform.TransformDirection(n).normalized;
            hit.distance = (hit.point - ray.origin).magnitude;
            return true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            var ray = new Ray(origin, direction);
            bool any = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            return any;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            return hits.ToArray();
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            Vector3[] a = { orientation * Vector3.right, orientation * Vector3.up, orientation * Vector3.forward };
            var found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                Vector3 cc, ce; Vector3[] b;
                var box = c as BoxCollider;
                if (box != null)
                {
                    Transform t = c.transform;
                    cc = t.TransformPoint(box.center);
                    Vector3 s = t.lossyScale;
                    ce = Vector3.Scale(box.size * 0.5f, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                    b = new[] { t.rotation * Vector3.right, t.rotation * Vector3.up, t.rotation * Vector3.forward };
                }
                else
                {
                    Bounds bb = c.bounds;
                    cc = bb.center; ce = bb.extents;
                    b = new[] { Vector3.right, Vector3.up, Vector3.forward };
                }
                if (BoxesMeet(center, a, halfExtents, cc, b, ce)) found.Add(c);
            }
            return found.ToArray();
        }
        /// <summary>Separating-axis test of two oriented boxes (the 3 + 3 face axes and their 9 cross products).</summary>
        static bool BoxesMeet(Vector3 ca, Vector3[] a, Vector3 ea, Vector3 cb, Vector3[] b, Vector3 eb)
        {
            var axes = new List<Vector3>(a); axes.AddRange(b);
            foreach (Vector3 u in a) foreach (Vector3 v in b) { Vector3 x = Vector3.Cross(u, v); if (x.sqrMagnitude > 1e-8f) axes.Add(x.normalized); }
            Vector3 d = cb - ca;
            foreach (Vector3 l in axes)
            {
                float ra = ea.x * Math.Abs(Vector3.Dot(a[0], l)) + ea.y * Math.Abs(Vector3.Dot(a[1], l)) + ea.z * Math.Abs(Vector3.Dot(a[2], l));
                float rb = eb.x * Math.Abs(Vector3.Dot(b[0], l)) + eb.y * Math.Abs(Vector3.Dot(b[1], l)) + eb.z * Math.Abs(Vector3.Dot(b[2], l));
                if (Math.Abs(Vector3.Dot(d, l)) > ra + rb) return false;
            }
            return true;
        }
    }
}
