/*
 * Turns parsed Wavefront material records into Unity materials. LoadMtl picks a shader by
 * transparency, copies the name and diffuse colour, and loads the diffuse texture from disk
 * relative to basepath; LoadMtls maps an array element by element.
 */
using RaltaRel.Formats.WavefrontObj;
using RaltaRel.Common;
using UnityEngine;
using System.IO;

namespace QuavaVo.ObjLoader
{
    public static class MtlLoader
    {
        public static UnityEngine.Material LoadMtl(string basepath, Material_obj mtl)
        {
            // A null record yields a null material, and LoadMtls keeps that null in the same slot
            // of its result.
            if (mtl == null)
            {
                return null;
            }

            UnityEngine.Material material = new UnityEngine.Material(UnityEngine.Shader.Find("Legacy Shaders/VertexLit"));

            // Alpha below 1 switches to the transparent diffuse shader; otherwise the vertex-lit
            // material made above is kept.
            if (mtl.Alpha < 1)
            {
                material = new UnityEngine.Material(UnityEngine.Shader.Find("Legacy Shaders/Transparent/Diffuse"));
            }

            //材质名称
            material.name = mtl.Name;

            //材质颜色
            RaltaRel.Common.Color color = mtl.Diffuse;
            if (mtl.Alpha > 0)
            {
                // Alpha above zero sets colour alpha to Alpha (1 is opaque). Example: 0.25 gives 0.25.
                color.a = mtl.Alpha;
            }
            material.SetColor("_Color", new UnityEngine.Color((float)color.r, (float)color.g, (float)color.b, (float)color.a));

            //材质图片转材质
            if (mtl.DiffuseTextureFilename != null && mtl.DiffuseTextureFilename != string.Empty)
            {
                string mainTexpath = basepath + "/" + mtl.DiffuseTextureFilename;
                // The 10x10 size is only a starting size, because LoadImage resizes the texture to
                // the image's own dimensions. A missing file makes File.ReadAllBytes throw.
                UnityEngine.Texture2D tempTex = new UnityEngine.Texture2D(10, 10);
                tempTex.LoadImage(File.ReadAllBytes(mainTexpath));
                material.SetTexture("_MainTex", tempTex);
            }
            return material;
        }

        public static UnityEngine.Material[] LoadMtls(string basepath, Material_obj[] mtls)
        {
            UnityEngine.Material[] mtlss = new UnityEngine.Material[mtls.Length];
            for (int i = 0; i < mtls.Length; i++)
            {
                mtlss[i] = LoadMtl(basepath, mtls[i]);
            }
            return mtlss;
        }
    }
}
