using MelviBex.Common;

namespace MelviBex.Geometric.Face
{
    public class Triangle3
    {
        public Point3d[] Vertexs;

        public Triangle3(Point3d p0, Point3d p1, Point3d p2)
        {
            Vertexs = new[] { p0, p1, p2 };
        }

        /// <summary>
        /// Unit normal by the right-hand rule over the vertex order.
        /// </summary>
        public Vector3d Normal
        {
            get { return Vector3d.Cross(Vertexs[1] - Vertexs[0], Vertexs[2] - Vertexs[0]).normalized; }
        }
    }
}
