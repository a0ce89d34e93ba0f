using MelviBex.Common;
using System.Collections.Generic;
using System.Linq;

namespace MelviBex.Geometric.Face
{
    /// <summary>
    /// A planar convex polygon given by its corners in order.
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
        /// Fan triangulation from the first corner, keeping the corners' order.
        /// </summary>
        public Triangle3[] GetAllTriangles()
        {
            var list = new List<Triangle3>();
            for (int i = 1; i + 1 < Vertexs.Count; i++)
                list.Add(new Triangle3(Vertexs[0], Vertexs[i], Vertexs[i + 1]));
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
