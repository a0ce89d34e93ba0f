using MelviBex.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelviBex.Geometric.Face
{
    /// <summary>
    /// A planar polygon given by its corners in order.
    /// </summary>
    public class Polygon3
    {
        public List<Point3d> Vertexs;

        public Polygon3(params Point3d[] points)
        {
            Vertexs = points.Select(p => new Point3d(p.X, p.Y, p.Z)).ToList();
        }
        public Polygon3(Polygon3 polygon3) : this(polygon3.Vertexs.ToArray())
        {
        }

        /// <summary>
        /// Ear clipping about the polygon's own normal (Newell's), as PolygonGeometry3d does, so a concave
        /// polygon is covered once; every triangle keeps the corners' winding.
        /// </summary>
        public Triangle3[] GetAllTriangles()
        {
            var list = new List<Triangle3>();
            Vector3d n = new Vector3d();
            for (int i = 0; i < Vertexs.Count; i++)
                n = n + Vector3d.Cross(Vertexs[i], Vertexs[(i + 1) % Vertexs.Count]);
            Func<int, int, int, double> turn = (a, b, c) => Vector3d.Dot(Vector3d.Cross(Vertexs[b] - Vertexs[a], Vertexs[c] - Vertexs[b]), n);
            var idx = Enumerable.Range(0, Vertexs.Count).ToList();
            while (idx.Count > 3)
            {
                int k = idx.Count, ear = 0;
                for (int i = 0; i < k; i++)
                {
                    int a = idx[(i + k - 1) % k], b = idx[i], c = idx[(i + 1) % k];
                    if (turn(a, b, c) > 0 && idx.All(j => j == a || j == b || j == c || turn(a, b, j) < 0 || turn(b, c, j) < 0 || turn(c, a, j) < 0))
                    { ear = i; break; }
                }
                list.Add(new Triangle3(Vertexs[idx[(ear + k - 1) % k]], Vertexs[idx[ear]], Vertexs[idx[(ear + 1) % k]]));
                idx.RemoveAt(ear);
            }
            if (idx.Count == 3)
                list.Add(new Triangle3(Vertexs[idx[0]], Vertexs[idx[1]], Vertexs[idx[2]]));
            return list.ToArray();
        }
        /// <summary>
        /// One vertex per corner, each with the polygon's normal.
        /// </summary>
        public Vertex[] GetVertexs()
        {
            Triangle3 first = GetAllTriangles().FirstOrDefault();
            Vector3d normal = first != null ? first.Normal : new Vector3d();
            return Vertexs.Select(p => new Vertex(p, normal)).ToArray();
        }
    }
}
