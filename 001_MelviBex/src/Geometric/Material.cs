/*
 * Holds one surface material: its name, illumination mode, ambient, diffuse, specular and emissive
 * colours, shininess, opacity and texture file names.
 */
using System;
using MelviBex.Common;

namespace MelviBex.Geometric
{
    [Serializable]
    public class Material
    {
        public string Name = null;

        public int IlluminationMode;

        public Color Ambient;

        public Color Diffuse;

        public Color Specular;

        public double Shininess;

        public Color Emissive;

        public double Alpha = 1.0;

        public string AmbientTextureFilename = null;

        public string DiffuseTextureFilename = null;

        public string SpecularTextureFilename = null;

        public string ShininessTextureFilename = null;

        public string ReflectionTextureFilename = null;

        public string BumpTextureFilename = null;

        public Material(string name = null)
        {
            Name = name;
        }

        /// <summary>
        /// Transparency is the complement of Alpha: the default Alpha of 1.0 gives 0, and Alpha
        /// 0.25 gives 0.75.
        /// </summary>
        public double Kt
        {
            get
            {
                return 1 - Alpha;
            }
        }
    }

}
