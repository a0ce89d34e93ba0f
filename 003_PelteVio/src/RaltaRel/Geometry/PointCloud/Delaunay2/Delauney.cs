using System;
using System.Collections.Generic;
using RaltaRel.Geometry.PointCloud.Delaunay2.Geometry;

namespace RaltaRel.Geometry.PointCloud.Delaunay2
{
    /// <summary>
    /// Delaunay triangulation of a 2D point set (Bowyer-Watson with a super triangle).
    /// </summary>
    public static class Delauney
    {
        /// <summary>
        /// Triangles over the convex hull of the points, as indices into the list, each running
        /// clockwise (x right, y up). Repeated points are used once. The list is not changed.
        /// </summary>
        public static List<Triangle> Triangulate(List<Point> vertex)
        {
            List<Triangle> result = new List<Triangle>();
            int nv = vertex.Count;
            if (nv < 3)
                return result;

            double xmin = vertex[0].X, xmax = xmin, ymin = vertex[0].Y, ymax = ymin;
            foreach (var p in vertex)
            {
                xmin = Math.Min(xmin, p.X); xmax = Math.Max(xmax, p.X);
                ymin = Math.Min(ymin, p.Y); ymax = Math.Max(ymax, p.Y);
            }
            double dmax = Math.Max(xmax - xmin, ymax - ymin);
            if (dmax <= 0)
                return result;
            double xmid = (xmax + xmin) / 2, ymid = (ymax + ymin) / 2;

            double[] xs = new double[nv + 3], ys = new double[nv + 3];
            for (int i = 0; i < nv; i++) { xs[i] = vertex[i].X; ys[i] = vertex[i].Y; }
            double far = 100000 * dmax;
            xs[nv] = xmid - far; ys[nv] = ymid - far;
            xs[nv + 1] = xmid + far; ys[nv + 1] = ymid - far;
            xs[nv + 2] = xmid; ys[nv + 2] = ymid + far;

            // Triangles are kept anticlockwise here and turned round on output.
            List<int[]> tris = new List<int[]> { new int[] { nv, nv + 1, nv + 2 } };

            double tiny = 1e-12 * dmax;
            for (int i = 0; i < nv; i++)
            {
                double px = xs[i], py = ys[i];

                // The triangle holding the point (the nearest to holding it, against rounding).
                int start = -1;
                double best = double.NegativeInfinity;
                for (int t = 0; t < tris.Count; t++)
                {
                    double d = Math.Min(Distance(xs, ys, tris[t][0], tris[t][1], px, py),
                               Math.Min(Distance(xs, ys, tris[t][1], tris[t][2], px, py), Distance(xs, ys, tris[t][2], tris[t][0], px, py)));
                    if (d > best) { best = d; start = t; }
                }
                bool repeated = false;
                foreach (int k in tris[start])
                    if (Math.Abs(xs[k] - px) <= tiny && Math.Abs(ys[k] - py) <= tiny) repeated = true;
                if (repeated)
                    continue;

                // The cavity: the holding triangle, any triangle across a side the point lies on,
                // and every triangle joined to them whose circumcircle holds the point.
                bool[] bad = new bool[tris.Count], kept = new bool[tris.Count];
                bad[start] = kept[start] = true;
                for (int k = 0; k < 3; k++)
                    if (Math.Abs(Distance(xs, ys, tris[start][k], tris[start][(k + 1) % 3], px, py)) <= tiny)
                        for (int t = 0; t < tris.Count; t++)
                            if (t != start && HasSide(tris[t], tris[start][(k + 1) % 3], tris[start][k]))
                                bad[t] = kept[t] = true;
                Queue<int> queue = new Queue<int>();
                for (int t = 0; t < tris.Count; t++)
                    if (bad[t]) queue.Enqueue(t);
                while (queue.Count > 0)
                {
                    int[] cur = tris[queue.Dequeue()];
                    for (int t = 0; t < tris.Count; t++)
                        if (!bad[t] && SharesSide(cur, tris[t]) && InCircle(xs, ys, tris[t], px, py))
                        {
                            bad[t] = true;
                            queue.Enqueue(t);
                        }
                }
                // Rounding near four points on one circle can take in a triangle the point cannot
                // see all of; give such triangles back until every new side faces the point.
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    for (int t = 0; t < tris.Count; t++)
                    {
                        if (!bad[t] || kept[t]) continue;
                        for (int k = 0; k < 3 && bad[t]; k++)
                        {
                            int a = tris[t][k], b = tris[t][(k + 1) % 3];
                            if (!IsCavitySide(tris, bad, t, a, b) && Distance(xs, ys, a, b, px, py) <= tiny)
                            {
                                bad[t] = false;
                                changed = true;
                            }
                        }
                    }
                }

                List<int[]> next = new List<int[]>();
                for (int t = 0; t < tris.Count; t++)
                {
                    if (!bad[t])
                    {
                        next.Add(tris[t]);
                        continue;
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        int a = tris[t][k], b = tris[t][(k + 1) % 3];
                        if (!IsCavitySide(tris, bad, t, a, b) && Distance(xs, ys, a, b, px, py) > tiny)
                            next.Add(new int[] { a, b, i });
                    }
                }
                tris = next;
            }

            foreach (var t in tris)
            {
                if (t[0] >= nv || t[1] >= nv || t[2] >= nv) continue;
                result.Add(new Triangle(t[0], t[2], t[1]));
            }
            return result;
        }

        /// <summary>
        /// True when side a-b of cavity triangle t is shared with another cavity triangle.
        /// </summary>
        static bool IsCavitySide(List<int[]> tris, bool[] bad, int t, int a, int b)
        {
            for (int u = 0; u < tris.Count; u++)
                if (u != t && bad[u] && HasSide(tris[u], b, a)) return true;
            return false;
        }

        static bool HasSide(int[] t, int a, int b)
        {
            return (t[0] == a && t[1] == b) || (t[1] == a && t[2] == b) || (t[2] == a && t[0] == b);
        }

        static bool SharesSide(int[] a, int[] b)
        {
            int n = 0;
            foreach (var i in a)
                if (i == b[0] || i == b[1] || i == b[2]) n++;
            return n == 2;
        }

        /// <summary>
        /// Signed distance of p from the line a-b, positive on its left.
        /// </summary>
        static double Distance(double[] xs, double[] ys, int a, int b, double px, double py)
        {
            double dx = xs[b] - xs[a], dy = ys[b] - ys[a];
            return (dx * (py - ys[a]) - dy * (px - xs[a])) / Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Strictly inside the circumcircle of the anticlockwise triangle t.
        /// </summary>
        static bool InCircle(double[] xs, double[] ys, int[] t, double px, double py)
        {
            double adx = xs[t[0]] - px, ady = ys[t[0]] - py;
            double bdx = xs[t[1]] - px, bdy = ys[t[1]] - py;
            double cdx = xs[t[2]] - px, cdy = ys[t[2]] - py;
            double det = (adx * adx + ady * ady) * (bdx * cdy - cdx * bdy)
                       - (bdx * bdx + bdy * bdy) * (adx * cdy - cdx * ady)
                       + (cdx * cdx + cdy * cdy) * (adx * bdy - bdx * ady);
            return det > 0;
        }
    }
}
