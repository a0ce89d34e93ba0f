/*
 * Flat mutable mesh-vertex record of eight doubles, copied out of a Point3d, a Vector3d and a
 * Vector2d; the normal is stored as given without normalising, and the empty constructor leaves
 * every field zero.
 */
using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// Mesh vertex: position, normal and texture coordinate s, t.
    /// </summary>
    [Serializable]
    public class Vertex
    {
        public double x;
        public double y;
        public double z;
        public double nx;
        public double ny;
        public double nz;
        public double s;
        public double t;

        public Vertex() { }

        public Vertex(Point3d position, Vector3d normal, Vector2d uv)
        {
            x = position.x;
            y = position.y;
            z = position.z;
            nx = normal.x;
            ny = normal.y;
            nz = normal.z;
            s = uv.x;
            t = uv.y;
        }
    }
}
