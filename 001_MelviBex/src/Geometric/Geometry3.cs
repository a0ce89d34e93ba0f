/*
 * Collects polygons, each with a name and a snapshot of its vertices, and turns them into indexed
 * triangle meshes for display. PutPolygonFace stores a copy of each polygon in two dictionaries
 * keyed by that copy, and ApplyUV lets a caller edit the stored vertex arrays. The BuildMesh
 * methods triangulate each polygon through GetAllTriangles and emit vertex and index arrays,
 * either reversing each triangle's corner order or keeping it. Merge and the + operator join
 * several geometries into a new one.
 */
using MelviBex.Common;
using MelviBex.Geometric.Face;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelviBex.Geometric
{
    public class Geometry3
    {
        public Material material = new Material();
        public void PutPolygonFace(Polygon3 polygon3,string name="")
        {
            // Copying first means later edits to the caller's polygon do not change this key.
            // Dictionary.Add throws if a key equal to the copy is already stored.
            Polygon3 np = new Polygon3(polygon3);
            this.dictPolygon.Add(np,name);
            this.dictVertex.Add(np, np.GetVertexs());
        }
        Dictionary<Polygon3, string> dictPolygon = new Dictionary<Polygon3, string>();
        Dictionary<Polygon3, Vertex[]> dictVertex = new Dictionary<Polygon3, Vertex[]>();

        /// <summary>
        /// ElementAt walks the key collection from the start on every call, so reading every index
        /// in a loop takes time quadratic in the polygon count.
        /// </summary>
        public Polygon3 this[int index] { get { return this.dictPolygon.Keys.ElementAt(index); } }
        /// <summary>
        /// The action gets the very array held in dictVertex, so changes it makes to the elements
        /// are what the Vertex overload of BuildMesh_AntiClockwise later reads.
        /// </summary>
        public void ApplyUV(Action<Polygon3,Vertex[]> action)
        {
            foreach(var n in this.dictVertex)
            {
                action.Invoke(n.Key, n.Value);
            }
        }
        /// <summary>
        /// 转化成可视化模型，其中polygon3是按照线圈坐标系来理解的，--是顺时针。镜像后会被反光
        /// </summary>
        /// <param name="vertexs"></param>
        /// <param name="triangles"></param>
        public void BuildMesh_Clockwise(out Point3d[] vertexs, out int[] triangles)
        {
            List<Triangle3> tList = new List<Triangle3>();
            // Positions shared by several polygons get a single index: each new point is numbered
            // with the dictionary's count at insertion, so the first point seen is 0 and the next
            // new one is 1.
            Dictionary<Point3d,int> dict = new Dictionary<Point3d, int>();
            List<int> plist = new List<int>();
            List<Vector3d> listReversedN = new List<Vector3d>();
            double c = 0;
            foreach(var ps in dictVertex.Keys)
            {
                c++;
                // Progress is polygons done times 100 divided by the polygon count, so after 2 of
                // 8 it prints 25.
                Console.WriteLine("编译顶点=>"+(c*100/dictVertex.Count)+"    当前有顶点数="+ps.Vertexs.Count);
                tList.AddRange(ps.GetAllTriangles());
                foreach(var vtx in ps.Vertexs)
                {
                    if (!dict.ContainsKey(vtx))
                    {
                        dict.Add(vtx, dict.Count);

                    }
                }
            }


            foreach (var n in tList)
            {
                // Writing each triangle's corners in the order 2, 1, 0 flips its winding relative
                // to the anticlockwise overload, so a triangle A, B, C indexed 0, 1, 2 is emitted
                // as 2, 1, 0.
                plist.Add(dict[n.Vertexs[2]]);
                plist.Add(dict[n.Vertexs[1]]);
                plist.Add(dict[n.Vertexs[0]]);
            }
            vertexs = dict.Keys.ToArray();
            triangles = plist.ToArray();
        }
        /// <summary>
        /// 转化成可视化模型，其中polygon3是按照线圈坐标系来理解的，--是顺时针
        /// </summary>
        /// <param name="vertexs"></param>
        /// <param name="triangles"></param>
        public void BuildMesh_AntiClockwise(out Point3d[] vertexs, out int[] triangles)
        {
            List<Triangle3> tList = new List<Triangle3>();
            Dictionary<Point3d, int> dict = new Dictionary<Point3d, int>();
            List<int> plist = new List<int>();
            List<Vector3d> listReversedN = new List<Vector3d>();
            foreach (var ps in dictVertex.Keys)
            {
                tList.AddRange(ps.GetAllTriangles());
                foreach (var vtx in ps.Vertexs)
                {
                    if (!dict.ContainsKey(vtx))
                    {
                        dict.Add(vtx, dict.Count);

                    }
                }
            }


            foreach (var n in tList)
            {
                plist.Add(dict[n.Vertexs[0]]);
                plist.Add(dict[n.Vertexs[1]]);
                plist.Add(dict[n.Vertexs[2]]);
            }
            vertexs = dict.Keys.ToArray();
            triangles = plist.ToArray();
        }
        /// <summary>
        /// 转化成可视化模型，其中polygon3是按照线圈坐标系来理解的，--是顺时针。镜像后会被反光
        /// </summary>
        /// <param name="vertexs"></param>
        /// <param name="triangles"></param>
        public void BuildMesh_Clockwise(out Vertex[] vertexs, out int[] triangles)
        {
            List<Triangle3> tList = new List<Triangle3>();
            List<Vertex> vtxList = new List<Vertex>();
            List<int> plist = new List<int>();
         
            foreach (var ps in dictVertex.Keys)
            {
                Triangle3[] ts = ps.GetAllTriangles();
                foreach(var t in ts)
                {
                    // No vertex is shared here: each triangle gets three new vertices carrying the
                    // triangle's own normal and null for the other two arguments, so each face is
                    // lit by one normal.
                    Vertex v1 = new Vertex(t.Vertexs[2],t.Normal,null,null);
                    Vertex v2 = new Vertex(t.Vertexs[1], t.Normal, null, null);
                    Vertex v3 = new Vertex(t.Vertexs[0], t.Normal, null, null);

                    vtxList.Add(v1);
                    vtxList.Add(v2);
                    vtxList.Add(v3);

                    // Each index equals its position in the list, so triangles is simply 0, 1, 2,
                    // 3 and so on.
                    plist.Add(plist.Count);
                    plist.Add(plist.Count);
                    plist.Add(plist.Count);
                }

                
            }

            vertexs = vtxList.ToArray();
            triangles = plist.ToArray();
        }
        /// <summary>
        /// 转化成可视化模型，其中polygon3是按照线圈坐标系来理解的，--是顺时针
        /// </summary>
        /// <param name="vertexs"></param>
        /// <param name="triangles"></param>
        public void BuildMesh_AntiClockwise(out Vertex[] vertexs, out int[] triangles)
        {
            List<Triangle3> tList = new List<Triangle3>();
            List<Vertex> vtxList = new List<Vertex>();
            List<int> plist = new List<int>();
            foreach (var pt in dictVertex)
            {
                var polygon = pt.Key;
                Triangle3[] ts = polygon.GetAllTriangles();
                for (int i = 0; i < ts.Length; i++) {
                    var tar = ts[i];
         
                    // Takes each corner from the stored vertex array by matching position, which
                    // keeps the normals and texture data set on those vertices. The first match
                    // wins, and a corner with no match yields null.
                    var v0 = pt.Value.Where(v=>v.Position.Equals(tar.Vertexs[0])).FirstOrDefault();
                    var v1 = pt.Value.Where(v => v.Position.Equals(tar.Vertexs[1])).FirstOrDefault();
                    var v2 = pt.Value.Where(v => v.Position.Equals(tar.Vertexs[2])).FirstOrDefault();

                    vtxList.Add(v0);
                    vtxList.Add(v1);
                    vtxList.Add(v2);

                    plist.Add(plist.Count);
                    plist.Add(plist.Count);
                    plist.Add(plist.Count);

                }

           

         

            }

            vertexs = vtxList.ToArray();
            triangles = plist.ToArray();
        }

        public static Geometry3 operator +(Geometry3 a,Geometry3 b)
        {
            return Merge(a, b);
        }
        /// <summary>
        /// Each source's entries go into a fresh Geometry3 with a default material, and a polygon
        /// key already added from an earlier source makes Dictionary.Add throw. The vertex arrays
        /// are not copied, so the result and the sources share them.
        /// </summary>
        public static Geometry3 Merge(params Geometry3[] geos)
        {
            Geometry3 rs = new Geometry3();
            foreach(var geo in geos)
            {
                foreach(var n in geo.dictPolygon)
                {
                    rs.dictPolygon.Add(n.Key, n.Value);
                }
                foreach(var n in geo.dictVertex)
                {
                    rs.dictVertex.Add(n.Key, n.Value);
                }
            }
            return rs;
        }
    }
}
