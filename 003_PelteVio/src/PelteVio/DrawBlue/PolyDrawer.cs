using System.Collections.Generic;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// Fills a simple polygon into the MeshFilter of its object (missing from the tree; written from its caller,
    /// MiaoDraw2DFloor.ReDraw0, the floor's fallback drawing). Outline points map x to local X and y to local Z
    /// on the y=0 plane, as the floor's main path does; the polygon is cut into triangles by ear clipping,
    /// either winding.
    /// </summary>
    [RequireComponent(typeof(MeshFilter))]
    public class PolyDrawer : MonoBehaviour
    {
        public void DrawPoly(List<Vector2> szPoly)
        {
            var filter = GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>();
            var vertices = new Vector3[szPoly.Count];
            for (int i = 0; i < szPoly.Count; i++)
                vertices[i] = new Vector3(szPoly[i].x, 0, szPoly[i].y);
            var mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.triangles = Triangulate(szPoly).ToArray();
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            filter.mesh = mesh;
        }

        static float Cross(Vector2 o, Vector2 a, Vector2 b) { return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x); }

        /// <summary>Ear clipping: triangles (indices into poly) covering the polygon.</summary>
        static List<int> Triangulate(List<Vector2> poly)
        {
            var tris = new List<int>();
            if (poly.Count < 3) return tris;
            float area = 0;
            for (int i = 0; i < poly.Count; i++) { Vector2 p = poly[i], q = poly[(i + 1) % poly.Count]; area += p.x * q.y - q.x * p.y; }
            float sign = area >= 0 ? 1 : -1;
            var idx = new List<int>();
            for (int i = 0; i < poly.Count; i++) idx.Add(i);
            int guard = 0;
            while (idx.Count > 3 && guard++ < poly.Count * poly.Count)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count; i++)
                {
                    int a = idx[(i + idx.Count - 1) % idx.Count], b = idx[i], c = idx[(i + 1) % idx.Count];
                    if (Cross(poly[a], poly[b], poly[c]) * sign <= 0) continue;
                    bool inside = false;
                    foreach (int j in idx)
                    {
                        if (j == a || j == b || j == c) continue;
                        if (Cross(poly[a], poly[b], poly[j]) * sign >= 0 && Cross(poly[b], poly[c], poly[j]) * sign >= 0 && Cross(poly[c], poly[a], poly[j]) * sign >= 0) { inside = true; break; }
                    }
                    if (inside) continue;
                    tris.Add(a); tris.Add(b); tris.Add(c);
                    idx.RemoveAt(i);
                    clipped = true;
                    break;
                }
                if (!clipped) break;
            }
            if (idx.Count == 3) { tris.Add(idx[0]); tris.Add(idx[1]); tris.Add(idx[2]); }
            return tris;
        }
    }
}
