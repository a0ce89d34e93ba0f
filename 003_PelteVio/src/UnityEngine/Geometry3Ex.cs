/*
 * Converts a PolygonGeometry3d into a Unity Mesh and shows it on a GameObject. GetUnityMesh
 * triangulates with BuildMesh_AntiClockwise and copies each vertex's position, normal and s/t
 * coordinates into three lists in the same order, so each triangle index addresses the same entry
 * in all three. LoadGeometry3d gives the object a MeshFilter and MeshRenderer if it lacks them,
 * assigns the mesh and sets a new vertex-lit material.
 */
using System.Collections.Generic;
using RaltaRel.Geometry;
using RaltaRel.Common;
using RaltaRel;
using QuavaVo.ObjLoader;

namespace UnityEngine
{
    public static partial class Geometry3Ex
    {
        static public Mesh GetUnityMesh(this PolygonGeometry3d geometry3)
        {
            Mesh mesh = new Mesh();

            RaltaRel.Geometry.PolygonGeometry3d test = geometry3;

            RaltaRel.Common.Vertex[] vertexs_new;
            int[] indexs;
            test.BuildMesh_AntiClockwise(out vertexs_new, out indexs);

            List<Vector3> vertexs_list = new List<Vector3>();
            List<Vector3> normal_list = new List<Vector3>();
            List<Vector2> uv_list = new List<Vector2>();
            foreach (var item in vertexs_new)
            {
                Vector3 v3 = new Vector3((float)item.x, (float)item.y, (float)item.z);
                Vector3 normal = new Vector3((float)item.nx, (float)item.ny, (float)item.nz);
                Vector2 uv = new Vector2((float)item.s, (float)item.t);
                vertexs_list.Add(v3);
                normal_list.Add(normal);
                uv_list.Add(uv);
            }

            // Vertices are set before the triangles because Unity checks triangle indices against
            // the mesh's current vertex count.
            mesh.SetVertices(vertexs_list);
            mesh.SetTriangles(indexs, 0);
            mesh.SetNormals(normal_list);
            mesh.SetUVs(0, uv_list);

            return mesh;
        }

        static public void LoadGeometry3d(this MonoBehaviour monoBehaviour, PolygonGeometry3d geometry3)
        {
            MeshFilter meshFilter = monoBehaviour.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                meshFilter = monoBehaviour.gameObject.AddComponent<MeshFilter>();
            }

            MeshRenderer meshRenderer = monoBehaviour.GetComponent<MeshRenderer>();
            if (meshRenderer == null)
            {
                meshRenderer = monoBehaviour.gameObject.AddComponent<MeshRenderer>();
            }

            meshFilter.mesh = geometry3.GetUnityMesh();
            // This replaces the normals copied from the geometry with normals that Unity derives
            // from the triangles.
            meshFilter.mesh.RecalculateNormals();
            meshRenderer.material = new Material(UnityEngine.Shader.Find("Legacy Shaders/VertexLit"));
        }
    }
}
