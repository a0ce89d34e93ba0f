// Jobs 3-5 of the geometry issue through RaltaRel's own entry points: wall outlines with mitred
// corners (WallLineToolkit), openings cut out of a wall face (CutToolkit.Cut_Remove with a Prism),
// and floor polygons triangulated over DelaunayToolkit (Polygon2dToolkit / Polygon3dToolkit).
using System;
using System.Collections.Generic;
using System.Linq;
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GeometryTests
    {
        const double Tol = 1e-6;

        static WallLine Wall(double x0, double y0, double x1, double y1, double thickness = 0.2)
        {
            return new WallLine { line = new LineSegment2d(new Point2d(x0, y0), new Point2d(x1, y1)), thickness = thickness };
        }

        static void Near(double x, double y, Point2d p)
        {
            Assert.True(Math.Abs(p.X - x) < Tol && Math.Abs(p.Y - y) < Tol, "expected (" + x + ", " + y + ") got " + p);
        }

        static double Area(IList<Point3d> ps)
        {
            Vector3d n = Vector3d.zero;
            for (int i = 1; i + 1 < ps.Count; i++)
                n += Vector3d.Cross(ps[i] - ps[0], ps[i + 1] - ps[0]);
            return n.Norm / 2;
        }

        static double Area(IEnumerable<Polygon3d> faces) { return faces.Sum(f => Area(f.Points)); }

        // A 4 x 3 room drawn anticlockwise, walls 0.2 thick: "left" of each wall is outside.
        static readonly WallLine[] Room = { Wall(0, 0, 4, 0), Wall(4, 0, 4, 3), Wall(4, 3, 0, 3), Wall(0, 3, 0, 0) };

        [Fact]
        public void Walls_meeting_at_corners_get_mitred_outlines_and_faces()
        {
            WallLineInfo w0 = WallLineToolkit.CalculationWallLine(Room, 0);
            Near(-0.1, -0.1, w0.p_left_s);
            Near(4.1, -0.1, w0.p_left_e);
            Near(0.1, 0.1, w0.p_right_s);
            Near(3.9, 0.1, w0.p_right_e);
            for (int i = 0; i < 4; i++)
            {
                WallLineInfo a = WallLineToolkit.CalculationWallLine(Room, i), b = WallLineToolkit.CalculationWallLine(Room, (i + 1) % 4);
                Near(a.p_left_e.X, a.p_left_e.Y, b.p_left_s);
                Near(a.p_right_e.X, a.p_right_e.Y, b.p_right_s);
            }

            Polygon3d[] left = w0.GetLeftFace_DoubleSurface(2.7, out Vector3d centre, out Vector3d vs, out Vector3d vt);
            Assert.Equal(2, left.Length);
            Assert.Equal(4.2 * 2.7, Area(left[0].Points), 6);
            Assert.All(left[0].Points, p => Assert.Equal(-0.1, p.Z, 6));
            Assert.Equal(new[] { 0.0, 2.7 }, left[0].Points.Select(p => Math.Round(p.Y, 6)).Distinct().OrderBy(y => y));
            Assert.True(Vector3d.Dot(left[0].Normal, left[1].Normal) < -0.999);
            Assert.Equal(new Vector3d(2, 1.35, -0.1), new Vector3d(Math.Round(centre.X, 6), Math.Round(centre.Y, 6), Math.Round(centre.Z, 6)));
            Assert.Equal(1, vs.X, 6);
            Assert.Equal(1, vt.Y, 6);

            // The four tops together cover the ring between the outer and inner outline.
            double tops = Enumerable.Range(0, 4).Sum(i => Area(WallLineToolkit.CalculationWallLine(Room, i).GetUpFace_DoubleSurface(2.7, out _, out _, out _)[0].Points));
            Assert.Equal(4.2 * 3.2 - 3.8 * 2.8, tops, 6);
        }

        [Fact]
        public void An_angled_corner_lies_half_a_thickness_off_both_centre_lines()
        {
            var walls = new[] { Wall(0, 0, 4, 0), Wall(4, 0, 7, 4) };
            WallLineInfo w = WallLineToolkit.CalculationWallLine(walls, 0);
            foreach (var p in new[] { w.p_left_e, w.p_right_e })
            {
                Assert.Equal(0.1, Math.Abs(p.Y), 6);
                Assert.Equal(0.1, Math.Abs(4 * (p.X - 4) - 3 * p.Y) / 5, 6);
            }
        }

        [Fact]
        public void A_neighbour_drawn_the_other_way_gives_the_same_mitre()
        {
            WallLineInfo same = WallLineToolkit.CalculationWallLine(new[] { Wall(0, 0, 4, 0), Wall(4, 0, 4, 3) }, 0);
            WallLineInfo reversed = WallLineToolkit.CalculationWallLine(new[] { Wall(0, 0, 4, 0), Wall(4, 3, 4, 0) }, 0);
            Near(same.p_left_e.X, same.p_left_e.Y, reversed.p_left_e);
            Near(same.p_right_e.X, same.p_right_e.Y, reversed.p_right_e);
            Near(4.1, -0.1, reversed.p_left_e);
        }

        [Theory]
        [InlineData(4, 0)]   // collinear joint, same direction
        [InlineData(1, 0)]   // parallel wall folding back over the first
        public void Parallel_walls_joined_end_to_end_keep_square_ends(double x, double y)
        {
            WallLineInfo w = WallLineToolkit.CalculationWallLine(new[] { Wall(0, 0, 2, 0), Wall(2, 0, x, y) }, 0);
            Near(2, -0.1, w.p_left_e);
            Near(2, 0.1, w.p_right_e);
            Near(0, -0.1, w.p_left_s);
        }

        // The long left face of a lone 4 m wall, 2.7 high, front and back.
        static PolygonGeometry3d WallFace()
        {
            WallLineInfo w = WallLineToolkit.CalculationWallLine(new[] { Wall(0, 0, 4, 0) }, 0);
            var geo = new PolygonGeometry3d();
            geo.AddPolygonFaces(w.GetLeftFace_DoubleSurface(2.7, out _, out _, out _));
            return geo;
        }

        // An opening in the wall plane z = 0, deep enough to pass through both faces.
        static Prism Opening(double x0, double y0, double x1, double y1)
        {
            return new Prism(new Polygon3d(new Point3d(x0, y0, 0), new Point3d(x1, y0, 0), new Point3d(x1, y1, 0), new Point3d(x0, y1, 0)), 0.5);
        }

        static void AssertOpening(PolygonGeometry3d cut, double x0, double y0, double x1, double y1, double openArea)
        {
            // Each side keeps its own winding: half the area faces +z, half -z.
            Assert.Equal(4 * 2.7 - openArea, Area(cut.ListPolygon3d.Where(f => f.Normal.Z > 0.999)), 6);
            Assert.Equal(4 * 2.7 - openArea, Area(cut.ListPolygon3d.Where(f => f.Normal.Z < -0.999)), 6);
            foreach (var f in cut.ListPolygon3d)
            {
                Assert.Equal(3, f.Points.Count);
                var c = (Point3d)((Vector3d)f.Points[0] + f.Points[1] + f.Points[2]) / 3;
                Assert.False(c.X > x0 && c.X < x1 && c.Y > y0 && c.Y < y1, "triangle left in the opening: " + f);
                Assert.True(c.X > 0 && c.X < 4 && c.Y > 0 && c.Y < 2.7 && Math.Abs(c.Z + 0.1) < Tol, "triangle off the face: " + f);
            }
        }

        [Fact]
        public void Cut_Remove_opens_a_window_in_a_wall_face()
        {
            PolygonGeometry3d cut = CutToolkit.Cut_Remove(WallFace(), Opening(1, 0.9, 2, 2.1));
            AssertOpening(cut, 1, 0.9, 2, 2.1, 1.2);
        }

        [Fact]
        public void A_segment_between_two_sides_cuts_a_triangle_along_it()
        {
            var tri = new Triangle3d(new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(0, 4, 0));
            Point3d a = new Point3d(2, 0, 0), b = new Point3d(0, 2, 0);
            Triangle3d[] tris = tri.GetCuttingTriangle3ds(new LineSegment3d(a, b));
            Assert.Equal(3, tris.Length);
            Assert.Equal(8, tris.Sum(t => Area(t.Points)), 6);
            // the corner cut off is the triangle (0,0)-(2,0)-(0,2)
            Assert.Contains(tris, t => t.Points.Contains(a) && t.Points.Contains(b) && t.Points.Contains(tri.P1));
        }

        // An L-shaped floor on y = 0: a 4 x 4 square less its 2 x 2 corner, area 12.
        static readonly double[,] L = { { 0, 0 }, { 4, 0 }, { 4, 2 }, { 2, 2 }, { 2, 4 }, { 0, 4 } };

        static bool InL(double x, double z) { return x > 0 && z > 0 && x < 4 && z < 4 && (x < 2 || z < 2); }

        [Fact]
        public void Polygon3dToolkit_triangulates_an_L_shaped_floor_inside_its_outline()
        {
            var floor = new Polygon3d(Enumerable.Range(0, 6).Select(i => new Point3d(L[i, 0], 0, L[i, 1])).ToArray());
            Triangle3d[] tris = Polygon3dToolkit.TriangulatorPolygon_Delaunay(floor);
            Assert.Equal(12, tris.Sum(t => Area(t.Points)), 6);
            foreach (var t in tris)
            {
                Point3d c = (Point3d)((Vector3d)t.P1 + t.P2 + t.P3) / 3;
                Assert.True(InL(c.X, c.Z), "triangle outside the floor: " + t);
                Assert.True(Vector3d.Dot(t.Normal, floor.Normal) > 0.999, "triangle facing away: " + t);
            }
        }

        [Fact]
        public void Polygon2dToolkit_triangulates_an_L_shaped_floor_inside_its_outline()
        {
            var floor = new Polygon2d(Enumerable.Range(0, 6).Select(i => new Point2d(L[i, 0], L[i, 1])).ToArray());
            Triangle2d[] tris = Polygon2dToolkit.TriangulatorPolygon_Delaunay(floor);
            Assert.Equal(12, tris.Sum(t => Math.Abs(Vector2d.Cross(t.P2 - t.P1, t.P3 - t.P1)) / 2), 6);
            Assert.All(tris, t => Assert.True(InL((t.P1.X + t.P2.X + t.P3.X) / 3, (t.P1.Y + t.P2.Y + t.P3.Y) / 3), "outside: " + t));
        }

        [Fact]
        public void A_floor_geometry_becomes_a_unity_mesh_covering_it_wound_about_its_normal()
        {
            var floor = new Polygon3d(Enumerable.Range(0, 6).Select(i => new Point3d(L[i, 0], 0, L[i, 1])).ToArray());
            var geo = new PolygonGeometry3d();
            geo.AddPolygonFace(floor);
            var behaviour = new UnityEngine.GameObject("floor").AddComponent<Holder>();
            behaviour.LoadGeometry3d(geo);

            UnityEngine.Mesh mesh = behaviour.GetComponent<UnityEngine.MeshFilter>().sharedMesh;
            UnityEngine.Vector3[] v = mesh.vertices;
            int[] indexs = mesh.GetTriangles(0);
            Assert.Equal(0, indexs.Length % 3);
            double area = 0;
            for (int i = 0; i < indexs.Length; i += 3)
            {
                Point3d[] p = indexs.Skip(i).Take(3).Select(k => new Point3d(v[k].x, v[k].y, v[k].z)).ToArray();
                Vector3d n = Vector3d.Cross(p[1] - p[0], p[2] - p[0]);
                Assert.True(Vector3d.Dot(n, floor.Normal) > 0, "triangle wound against the floor normal");
                Assert.True(InL((p[0].X + p[1].X + p[2].X) / 3, (p[0].Z + p[1].Z + p[2].Z) / 3));
                area += n.Norm / 2;
            }
            Assert.Equal(12, area, 4);
            Assert.Equal("Legacy Shaders/VertexLit", behaviour.GetComponent<UnityEngine.MeshRenderer>().material.shader.name);
            UnityEngine.Object.DestroyImmediate(behaviour.gameObject);
        }

        public class Holder : UnityEngine.MonoBehaviour { }

        [Fact]
        public void A_concave_MelviBex_polygon_becomes_a_unity_mesh_covering_it_once_wound_as_drawn()
        {
            // An L of area 25 on z = 0, anticlockwise, starting at a corner that does not see the whole L.
            double[,] l = { { 5, 3 }, { 2, 3 }, { 2, 8 }, { 0, 8 }, { 0, 0 }, { 5, 0 } };
            var geo = new MelviBex.Geometric.Geometry3();
            geo.PutPolygonFace(new MelviBex.Geometric.Face.Polygon3(Enumerable.Range(0, 6).Select(i => new MelviBex.Common.Point3d(l[i, 0], l[i, 1], 0)).ToArray()));
            UnityEngine.Mesh mesh = geo.GetUnityMesh();
            UnityEngine.Vector3[] v = mesh.vertices;
            int[] t = mesh.GetTriangles(0);
            double area = 0;
            for (int i = 0; i < t.Length; i += 3)
            {
                float z = UnityEngine.Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).z;
                Assert.True(z > 0, "triangle wound against the polygon");
                area += z / 2;
            }
            Assert.Equal(25, area, 4);
        }

        [Fact]
        public void Telling_whether_MelviBex_vectors_point_the_same_way_leaves_them_as_they_were()
        {
            var v = new MelviBex.Common.Vector3d(1, 1e-7, 0);
            Assert.True(MelviBex.Common.Vector3d.isSameDirection(v, MelviBex.Common.Vector3d.right));
            Assert.Equal(1e-7, v.Y);
        }

        [Fact]
        public void The_RaltaRel_obj_parser_and_QuavaVo_MtlLoader_read_groups_and_materials()
        {
            string dir = System.IO.Directory.CreateTempSubdirectory("obj3").FullName;
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "m.mtl"), "newmtl glass\nKd 0 0 1\nd 0.25\nnewmtl wood\nKd 1 1 0\n");
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "m.obj"),
                "mtllib m.mtl\nv 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\ng pane\nusemtl glass\nf 1 2 3 4\ng frame\nusemtl wood\nf 1 2 3\n");
            var loader = new RaltaRel.Formats.WavefrontObj.WavefrontObjLoader(System.IO.Path.Combine(dir, "m.obj"));

            Assert.Equal(new[] { "pane", "frame" }, loader.objfile.groups.Keys);
            Assert.True(MelviBex.Formats.WavefrontObj.Geometry_obj.BuildGeometrysForGame(loader.objfile.groups["pane"].ToArray(),
                out var unique, out List<int[]> triangles, out List<string> materials));
            Assert.Equal(4, unique.Count);
            Assert.Equal(6, triangles.Single().Length);
            UnityEngine.Material[] mats = QuavaVo.ObjLoader.MtlLoader.LoadMtls(dir, loader.mtlfile.GetAllMaterials(new[] { "glass", "wood" }));
            Assert.Equal(new UnityEngine.Color(0, 0, 1, 0.25f), mats[0].GetColor("_Color"));
            Assert.Equal("Legacy Shaders/Transparent/Diffuse", mats[0].shader.name);
            Assert.Equal(new UnityEngine.Color(1, 1, 0, 1), mats[1].GetColor("_Color"));
        }
    }
}
