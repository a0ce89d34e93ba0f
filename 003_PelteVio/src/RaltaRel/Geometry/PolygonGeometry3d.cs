using System;
using System.Collections.Generic;
using RaltaRel.Common;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// A mesh held as a list of planar polygon faces, with optional texture coordinates per face.
    /// </summary>
    [Serializable]
    public class PolygonGeometry3d
    {
        public List<Polygon3d> ListPolygon3d = new List<Polygon3d>();

        /// <summary>
        /// Texture coordinates set by ApplyUV_repeat, one per point of the face, keyed by the face
        /// object itself.
        /// </summary>
        readonly Dictionary<Polygon3d, Vector2d[]> uvs = new Dictionary<Polygon3d, Vector2d[]>(ReferenceEqualityComparer.Instance);

        public PolygonGeometry3d() { }

        public void AddPolygonFace(Polygon3d polygon)
        {
            ListPolygon3d.Add(polygon);
        }

        public void AddPolygonFaces(IEnumerable<Polygon3d> polygons)
        {
            if (polygons != null)
                ListPolygon3d.AddRange(polygons);
        }

        public int RemoveAllFace(Predicate<Polygon3d> match)
        {
            foreach (var p in ListPolygon3d)
                if (match(p)) uvs.Remove(p);
            return ListPolygon3d.RemoveAll(match);
        }

        /// <summary>
        /// One geometry holding the faces (and texture coordinates) of all the given ones.
        /// </summary>
        public static PolygonGeometry3d Merge(params PolygonGeometry3d[] geometrys)
        {
            PolygonGeometry3d result = new PolygonGeometry3d();
            foreach (var g in geometrys)
            {
                if (g == null) continue;
                result.ListPolygon3d.AddRange(g.ListPolygon3d);
                foreach (var uv in g.uvs)
                    result.uvs[uv.Key] = uv.Value;
            }
            return result;
        }

        /// <summary>
        /// Planar texture mapping of every face: a point p gets (a, b) = ((p - origin3d).sAxis,
        /// (p - origin3d).tAxis), turned by angle degrees, divided by the tile size and shifted by
        /// origin. A tile size of 0.5 repeats the texture twice per unit.
        /// </summary>
        public void ApplyUV_repeat(Point2d origin, Vector2d size, double angle, Vector3d sAxis, Vector3d tAxis, Vector3d origin3d = default(Vector3d))
        {
            double rad = angle * Math.PI / 180, cos = Math.Cos(rad), sin = Math.Sin(rad);
            foreach (var polygon in ListPolygon3d)
            {
                Vector2d[] uv = new Vector2d[polygon.Points.Count];
                for (int i = 0; i < uv.Length; i++)
                {
                    Vector3d d = polygon.Points[i] - (Point3d)origin3d;
                    double a = Vector3d.Dot(d, sAxis), b = Vector3d.Dot(d, tAxis);
                    uv[i] = new Vector2d((a * cos - b * sin) / size.x + origin.x, (a * sin + b * cos) / size.y + origin.y);
                }
                uvs[polygon] = uv;
            }
        }

        public void ApplyUV_repeat_debug(Point2d origin, Vector2d size, double angle, Vector3d sAxis, Vector3d tAxis, Vector3d origin3d = default(Vector3d))
        {
            Console.WriteLine("ApplyUV_repeat  faces=" + ListPolygon3d.Count + " origin=" + origin + " size=" + size + " angle=" + angle + " s=" + sAxis + " t=" + tAxis + " origin3d=" + origin3d);
            ApplyUV_repeat(origin, size, angle, sAxis, tAxis, origin3d);
        }

        /// <summary>
        /// Triangulates every face (convex or not) into triangles that run anticlockwise about the
        /// face's Normal, so each triangle's normal by the right-hand rule is the face normal.
        /// Three vertices per triangle, unshared, carrying that normal and the face's texture
        /// coordinates (a planar projection in the face's own axes if none were applied).
        /// </summary>
        public void BuildMesh_AntiClockwise(out Vertex[] vertexs, out int[] triangles)
        {
            List<Vertex> vlist = new List<Vertex>();
            foreach (var polygon in ListPolygon3d)
            {
                var points = polygon.Points;
                if (points.Count < 3) continue;
                Vector3d n = polygon.Normal.normalized;
                if (n.Norm == 0) n = Polygon3d.ComputeNormal(points);
                if (n.Norm == 0) continue;
                Vector3d u = Math.Abs(n.y) < 0.9 ? Vector3d.Cross(Vector3d.up, n).normalized : Vector3d.Cross(n, Vector3d.right).normalized;
                Vector3d v = Vector3d.Cross(n, u);
                Vector2d[] q = new Vector2d[points.Count];
                for (int i = 0; i < q.Length; i++)
                    q[i] = new Vector2d(Vector3d.Dot(points[i], u), Vector3d.Dot(points[i], v));
                Vector2d[] uv;
                if (!uvs.TryGetValue(polygon, out uv))
                    uv = q;
                foreach (var t in EarClip(q))
                    foreach (var k in t)
                        vlist.Add(new Vertex(points[k], n, uv[k]));
            }
            vertexs = vlist.ToArray();
            triangles = new int[vertexs.Length];
            for (int i = 0; i < triangles.Length; i++)
                triangles[i] = i;
        }

        /// <summary>
        /// Ear clipping of a simple polygon; returns index triples running anticlockwise (x right,
        /// y up) whatever the input order. Repeated and collinear points give no triangle.
        /// </summary>
        static List<int[]> EarClip(Vector2d[] q)
        {
            var result = new List<int[]>();
            var idx = new List<int>();
            for (int i = 0; i < q.Length; i++)
                if (idx.Count == 0 || Point2d.DistanceOf(q[idx[idx.Count - 1]], q[i]) > config.deviation_point_point)
                    idx.Add(i);
            if (idx.Count > 1 && Point2d.DistanceOf(q[idx[0]], q[idx[idx.Count - 1]]) <= config.deviation_point_point)
                idx.RemoveAt(idx.Count - 1);
            double area = 0;
            for (int i = 0, j = idx.Count - 1; i < idx.Count; j = i, i++)
                area += Vector2d.Cross(q[idx[j]], q[idx[i]]);
            if (area < 0) idx.Reverse();
            double eps = 1e-12 * Math.Max(1, Math.Abs(area));
            int guard = idx.Count * idx.Count + 10;
            while (idx.Count > 3 && guard-- > 0)
            {
                int n = idx.Count, ear = -1, flat = -1, sharpest = 0;
                double maxCross = double.NegativeInfinity;
                for (int i = 0; i < n && ear < 0; i++)
                {
                    Vector2d a = q[idx[(i + n - 1) % n]], b = q[idx[i]], c = q[idx[(i + 1) % n]];
                    double cross = Vector2d.Cross(b - a, c - b);
                    if (cross > maxCross) { maxCross = cross; sharpest = i; }
                    if (Math.Abs(cross) <= eps) { if (flat < 0) flat = i; continue; }
                    if (cross < 0) continue;
                    bool empty = true;
                    for (int k = 0; k < n && empty; k++)
                    {
                        Vector2d p = q[idx[k]];
                        if (p == a || p == b || p == c) continue;
                        empty = !(Vector2d.Cross(b - a, p - a) >= -eps && Vector2d.Cross(c - b, p - b) >= -eps && Vector2d.Cross(a - c, p - c) >= -eps);
                    }
                    if (empty) ear = i;
                }
                // No clean ear: drop a point on a straight run, else cut the sharpest corner.
                int cut = ear >= 0 ? ear : flat >= 0 ? flat : sharpest;
                if (ear >= 0 || flat < 0)
                {
                    if (Vector2d.Cross(q[idx[cut]] - q[idx[(cut + n - 1) % n]], q[idx[(cut + 1) % n]] - q[idx[cut]]) > eps)
                        result.Add(new int[] { idx[(cut + n - 1) % n], idx[cut], idx[(cut + 1) % n] });
                }
                idx.RemoveAt(cut);
            }
            if (idx.Count == 3 && Vector2d.Cross(q[idx[1]] - q[idx[0]], q[idx[2]] - q[idx[0]]) > eps)
                result.Add(new int[] { idx[0], idx[1], idx[2] });
            return result;
        }
    }
}
