// Stand-ins for UnityEngine's MeshCollider and SphereCollider. A MeshCollider added to an object that has a
// MeshFilter takes that filter's mesh as its sharedMesh, as the engine does; Raycast meets the mesh's triangles
// (both sides) in world space. A SphereCollider is a sphere of `radius` about `center`, scaled with the object.
using System;

namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override void OnAddedToGameObject()
        {
            var mf = gameObject.GetComponent<MeshFilter>();
            if (mf != null) sharedMesh = mf.sharedMesh;
        }

        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null || sharedMesh.vertexCount == 0) return base.bounds;
                Vector3[] v = sharedMesh.vertices;
                var b = new Bounds(transform.TransformPoint(v[0]), Vector3.zero);
                foreach (Vector3 p in v) b.Encapsulate(transform.TransformPoint(p));
                return b;
            }
        }

        /// <summary>Nearest ray-triangle hit (Moller-Trumbore) over the mesh in world space.</summary>
        internal override bool Intersect(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices;
            int[] t = sharedMesh.triangles;
            float best = float.PositiveInfinity;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = transform.TransformPoint(v[t[i]]), b = transform.TransformPoint(v[t[i + 1]]), c = transform.TransformPoint(v[t[i + 2]]);
                Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, p);
                // Only a near-zero det is skipped, so triangles are hit from either winding,
                // unlike Unity, where by default a raycast misses a mesh collider's back faces
                // (Physics.queriesHitBackfaces is false).
                if (Math.Abs(det) < 1e-9f) continue;
                float inv = 1f / det;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) * inv;
                if (u < 0 || u > 1) continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, q) * inv;
                if (w < 0 || u + w > 1) continue;
                float d = Vector3.Dot(e2, q) * inv;
                if (d < 0 || d >= best) continue;
                best = d;
                Vector3 n = Vector3.Cross(e1, e2).normalized;
                hit.point = ray.origin + ray.direction * d;
                hit.normal = Vector3.Dot(n, ray.direction) > 0 ? -n : n;
                hit.distance = d;
            }
            return best < float.PositiveInfinity;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, 2 * r, 2 * r)); } }

        internal override bool Intersect(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0) return false;
            float sq = (float)Math.Sqrt(disc), d = -b - sq;
            if (d < 0) return false;
            hit.point = ray.origin + ray.direction * d;
            hit.normal = (hit.point - c).normalized;
            hit.distance = d;
            return true;
        }
    }
}
