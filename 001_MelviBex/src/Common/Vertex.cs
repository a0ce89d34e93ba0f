/*
 * Holds a mesh vertex as twelve plain double fields: position, normal, texture coordinates and
 * RGBA color. Properties pack these groups into Point3d, Vector3d, Vector2d and Color objects and
 * unpack them again. Each getter builds a new object, so changing the returned object does not
 * write back to the vertex; only the setters do that. Equality and hashing cover all twelve
 * fields, and implicit conversions let a vertex stand in for its position.
 */
using System;

namespace MelviBex.Common
{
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
        public double r;
        public double g;
        public double b;
        public double a;

        /// <summary>
        /// 顶点位置
        /// </summary>
        public Point3d Position
        {
            get { return (Point3d) new Vector3d(x, y, z); }
            set
            {
                x = value.X;
                y = value.Y;
                z = value.Z;
            }
        }

        /// <summary>
        /// 法向量
        /// </summary>
        public Vector3d Normal
        {
            get { return new Vector3d(nx, ny, nz); }
            set
            {
                nx = value.X;
                ny = value.Y;
                nz = value.Z;
            }
        }

        /// <summary>
        /// 纹理坐标
        /// </summary>
        public Vector2d UV
        {
            get { return new Vector2d(s, t); }
            set
            {
                s = value.x;
                t = value.y;
            }
        }

        /// <summary>
        /// 颜色
        /// </summary>
        public Color Color
        {
            get { return new Color(r, g, b, a); }
            set
            {
                r = value.r;
                g = value.g;
                b = value.b;
                a = value.a;
            }
        }

        public Vertex()
        {
        }

        /// <summary>
        /// Normal and texture coordinates default to 0, and all four color channels default to 1.
        /// </summary>
        public Vertex(double x, double y, double z, double nx = 0, double ny = 0, double nz = 0, double s = 0,
            double t = 0, double r = 1, double g = 1, double b = 1, double a = 1)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.nx = nx;
            this.ny = ny;
            this.nz = nz;
            this.s = s;
            this.t = t;
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// A missing normal or UV becomes a zero vector, and a missing color falls back to
        /// Color.white. Values are copied into fields, so later changes to the arguments do not
        /// reach the vertex.
        /// </summary>
        public Vertex(Point3d position, Vector3d normal = null, Vector2d uv = null, Color color = null)
        {
            if (normal == null) normal = new Vector3d();
            if (uv == null) uv = new Vector2d();
            if (color == null) color = Common.Color.white;
            x = position.X;
            y = position.Y;
            z = position.Z;
            nx = normal.X;
            ny = normal.Y;
            nz = normal.Z;
            s = uv.x;
            t = uv.y;
            r = color.r;
            g = color.g;
            b = color.b;
            a = color.a;
        }

        /// <summary>
        /// Moves only the position: the vertex converts to a Vector3d of its position and v is
        /// added. The new vertex keeps the original normal, UV and color.
        /// </summary>
        public static Vertex operator +(Vertex vert, Vector3d v) => new Vertex((Point3d)((Vector3d)vert + v), vert.Normal, vert.UV, vert.Color);

        /// <summary>
        /// 在对应位置上有两个相似但是却不再同一个对象的顶点返回false，也不去计算顶点位置
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            Vertex vert = obj as Vertex;
            if (!ReferenceEquals(vert, null))
            {
                // Exact floating-point comparison of every field. A null argument or one that is
                // not a Vertex gives false.
                return x == vert.x && y == vert.y && z == vert.z
                       && nx == vert.nx && ny == vert.ny && nz == vert.nz
                       && s == vert.s && t == vert.t
                       && r == vert.r && g == vert.g && b == vert.b && a == vert.a;
            }
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int h = 17;
                // Hashes the same twelve fields that Equals compares, so equal vertices hash
                // alike. The unchecked block lets the multiply-and-add wrap on overflow instead of
                // throwing.
                foreach (double d in new[] { x, y, z, nx, ny, nz, s, t, r, g, b, a }) h = h * 31 + d.GetHashCode();
                return h;
            }
        }

        /// <summary>
        /// Two nulls compare equal, a single null compares unequal, and otherwise Equals decides.
        /// </summary>
        public static bool operator ==(Vertex l, Vertex r) => ReferenceEquals(l, null) ? ReferenceEquals(r, null) : l.Equals(r);

        public static bool operator !=(Vertex l, Vertex r) => !(l == r);

        /// <summary>
        /// A point becomes a vertex with zero normal and texture coordinates and color channels of
        /// 1, with alpha taking the constructor default of 1.
        /// </summary>
        public static implicit operator Vertex(Point3d p) => new Vertex(p.X, p.Y, p.Z, 0, 0, 0, 0, 0, 1, 1, 1);

        public static implicit operator Point3d(Vertex v) => new Point3d(v.x, v.y, v.z);

        public static implicit operator Vector3d(Vertex v) => new Vector3d(v.x, v.y, v.z);
    }
}
