/*
 * Builds Unity meshes from MelviBex Geometry3 objects and attaches them to a MonoBehaviour's
 * GameObject. GetUnityMesh asks the geometry for a flat vertex array and triangle indices wound
 * anticlockwise, then copies each vertex's position, normal and texture coordinate into parallel
 * lists. LoadGeometry3 reuses or adds a MeshFilter and a MeshRenderer, then assigns the mesh and a
 * VertexLit material.
 */
using UnityEngine;
using System.Collections.Generic;

using MelviBex.Common;
using MelviBex.Geometric;

namespace UnityEngine
{
    public static partial class Geometry3Ex
    {
        public static Mesh GetUnityMesh(this Geometry3 geometry3)
        {
            Mesh mesh = new Mesh();

            // The indices refer to positions in mg_vs, and the loop keeps those positions by
            // adding each vertex to all three lists in the same order.
            geometry3.BuildMesh_AntiClockwise(out Vertex[] mg_vs, out int[] mg_indices);

            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> normals = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();

            foreach (Vertex v in mg_vs)
            {
                Vector3 vertex = new Vector3((float)v.x, (float)v.y, (float)v.z);
                Vector3 normal = new Vector3((float)v.nx, (float)v.ny, (float)v.nz);
                Vector2 uvv = new Vector2((float)v.s, (float)v.t);

                vertices.Add(vertex);
                normals.Add(normal);
                uv.Add(uvv);
            }

            mesh.SetVertices(vertices);
            // All triangles go into submesh 0; the vertices are set first so the triangle indices
            // can be checked against them.
            mesh.SetTriangles(mg_indices, 0);
            mesh.SetNormals(normals);
            mesh.SetUVs(0, uv);

            return mesh;
        }

        public static void LoadGeometry3(this MonoBehaviour monoBehaviour, 
            Geometry3 geometry3,
            Dictionary<string, string> texture_mapping)
        {
            MeshFilter meshFilter = monoBehaviour.GetComponent<MeshFilter>();
            MeshRenderer meshRenderer = monoBehaviour.GetComponent<MeshRenderer>();

            // Existing components are reused and only missing ones are added, so repeated calls
            // replace the mesh and material instead of stacking components.
            if (meshFilter == null)
                meshFilter = monoBehaviour.gameObject.AddComponent<MeshFilter>();
            if (meshRenderer == null)
                meshRenderer = monoBehaviour.gameObject.AddComponent<MeshRenderer>();

            meshFilter.mesh = GetUnityMesh(geometry3);
            meshRenderer.material = new Material(Shader.Find("Legacy Shaders/VertexLit"));
        }
    }
}
