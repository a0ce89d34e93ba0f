/*
 * Reads a Wavefront OBJ file and its MTL library, and turns each named group into a child
 * GameObject with a Unity mesh that has one submesh per material. Start loads the file and asks
 * Geometry_obj.BuildGeometrysForGame for each group's distinct vertex index combinations,
 * per-material triangle arrays and material names. It then looks up positions, UVs and normals in
 * the file's shared arrays. MtlLoader turns each MTL record into a Unity Material with a legacy
 * shader, a diffuse tint and an optional texture read from the OBJ's folder. Material names and
 * triangle arrays are matched by position.
 */
using MelviBex.Common;
using MelviBex.Formats.WavefrontObj;
using MelviBex.Geometric;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Material = UnityEngine.Material;

namespace PriteRel.ObjLoader
{
    public static class MtlLoader
    {
        /// <summary>
        /// Returns null for a null record. Otherwise it picks a shader by transparency, sets the
        /// tint and, when a texture file name is given, loads that image as the main texture.
        /// </summary>
        public static Material LoadMtl(string basepath, Material_obj mtl)
        {
            if (mtl == null)
                return null;

            Material mat = new Material(Shader.Find("Legacy Shaders/VertexLit"));

            // Any alpha below 1 replaces the material with one using the transparent diffuse
            // shader, so the alpha written to _Color below takes effect; for example, Alpha 0.5
            // gives a half see-through tint.
            if (mtl.Alpha < 1.0)
                mat = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));

            mat.name = mtl.Name;
            MelviBex.Common.Color color = mtl.Diffuse;	//漫反射
            // The color alpha is set to mtl.Alpha (1 is opaque) only when Alpha is positive; a zero
            // Alpha keeps the diffuse color's own alpha.
            if (mtl.Alpha > 0)
                color.a = mtl.Alpha;
            // The MTL components are doubles and are narrowed to float for Unity's Color.
            mat.SetColor("_Color", new UnityEngine.Color((float)color.r, (float)color.g, (float)color.b, (float)color.a));

            if(mtl.DiffuseTextureFilename != null && mtl.DiffuseTextureFilename != "")
            {
                // Texture names are resolved relative to basepath, which Start passes as the OBJ
                // file's directory.
                string url = Path.Combine(basepath, mtl.DiffuseTextureFilename);
                // LoadImage replaces this initial 10x10 size with the size of the decoded image.
                Texture2D tex2d = new Texture2D(10, 10);
                tex2d.LoadImage(File.ReadAllBytes(url));
                mat.SetTexture("_MainTex", tex2d);
            }

            return mat;
        }
        /// <summary>
        /// Converts the records one to one and keeps their order, so output index i matches input
        /// index i and therefore submesh i; null entries give null materials.
        /// </summary>
        public static Material[] LoadMtls(string basepath, Material_obj[] mtls)
        {
            Material[] mats = new Material[mtls.Length];

            for(int i = 0; i < mtls.Length; i++)
            {
                mats[i] = LoadMtl(basepath, mtls[i]);
            }

            return mats;
        }
    }
    public class ObjLoader : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            String path = "C:\\Users\\someuser\\Desktop\\新建文件夹 (6)\\2.obj";
            WavefrontObjLoader sr = new WavefrontObjLoader(path);

            WavefrontObjFile objFile = sr.objfile;
            WavefrontMtlFile mtlFile = sr.mtlfile;

            // Each entry maps a group name to its geometries, and each group becomes one child
            // object of this transform.
            foreach (KeyValuePair<string, List<Geometry_obj>> geometry_Objs in objFile.groups)
            {
                // vertices_indices holds each distinct position/UV/normal index combination once;
                // vertices_indices_each_group holds one triangle index array per name in
                // materials, in the same order.
                bool res = Geometry_obj.BuildGeometrysForGame(
                    geometry_Objs.Value.ToArray(), 
                    out HashSet<VertexsIndice> vertices_indices, 
                    out List<int[]> vertices_indices_each_group,
                    out List<string> materials);

                GameObject obj = new GameObject(geometry_Objs.Key);
                obj.transform.SetParent(this.transform);

                MeshFilter meshFilter = obj.AddComponent<MeshFilter>();
                MeshRenderer meshRenderer = obj.AddComponent<MeshRenderer>();

                List<UnityEngine.Vector3> vertices_unity = new List<UnityEngine.Vector3>(vertices_indices.Count);
                List<UnityEngine.Vector2> textureCoordinates_unity = new List<UnityEngine.Vector2>(vertices_indices.Count);
                List<UnityEngine.Vector3> vertexNormals_unity = new List<UnityEngine.Vector3>(vertices_indices.Count);

                // Attributes are appended in the set's enumeration order, so mesh vertex k is the
                // k-th combination enumerated here.
                foreach (VertexsIndice vIndice in vertices_indices)
                {
                    Vector3d coordinate = objFile.coordinates[vIndice.CoordinateIndice];
                    vertices_unity.Add(new UnityEngine.Vector3((float)coordinate.X, (float)coordinate.Y, (float)coordinate.Z));

                    // UVs and normals are added only when the combination carries those indices.
                    if(vIndice.TextureCoordinateIndice != null)
                    {
                        Vector2d textureCoordinate = objFile.textureCoordinates[vIndice.TextureCoordinateIndice.Value];
                        textureCoordinates_unity.Add(new UnityEngine.Vector2((float)textureCoordinate.x, (float)textureCoordinate.y));
                    }
                    if (vIndice.NormalIndice != null)
                    {
                        Vector3d normal = objFile.vertexNormals[vIndice.NormalIndice.Value];
                        vertexNormals_unity.Add(new UnityEngine.Vector3((float)normal.X, (float)normal.Y, (float)normal.Z));
                    }
                }

                meshFilter.mesh.SetVertices(vertices_unity);
                meshFilter.mesh.SetUVs(0, textureCoordinates_unity);
                meshFilter.mesh.SetNormals(vertexNormals_unity);

                // The submesh count is set before SetTriangles so that every submesh index i used
                // below already exists.
                meshFilter.mesh.subMeshCount = materials.Count;
                // Materials are looked up by name in the order of materials, which gives one Unity
                // material per submesh.
                Material[] materials_unity = MtlLoader.LoadMtls(Path.GetDirectoryName(path), mtlFile.GetAllMaterials(materials.ToArray()));

                for (int i = 0; i < materials.Count; i++)
                    meshFilter.mesh.SetTriangles(vertices_indices_each_group[i], i);

                // The materials are assigned in submesh order, so material i renders triangle
                // array i.
                meshRenderer.materials = materials_unity;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
