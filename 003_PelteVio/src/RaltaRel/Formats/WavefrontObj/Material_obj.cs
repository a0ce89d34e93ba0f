using System.Collections.Generic;
using RaltaRel.Common;


namespace RaltaRel.Formats.WavefrontObj
{
	/// <summary>
	/// One material's settings; fields left unset stay null or zero, except Alpha.
	/// </summary>
	public class Material_obj
	{
		/// <summary>
		/// Material name.
		/// </summary>
		public string Name;
        /// <summary>
        /// Illumination model.
        /// </summary>
        public int IlluminationMode;
        /// <summary>
        /// Ambient color.
        /// </summary>
        public RaltaRel.Common.Color Ambient;
        /// <summary>
        /// Diffuse color.
        /// </summary>
        public RaltaRel.Common.Color Diffuse;
        /// <summary>
        /// Specular color.
        /// </summary>
        public RaltaRel.Common.Color Specular;
		/// <summary>
		/// Specular power.
		/// </summary>
		public double Shininess;
        /// <summary>
        /// Emissive color.
        /// </summary>
        public RaltaRel.Common.Color Emissive;
		/// <summary>
		/// Alpha (1.0 means fully opaque).
		/// </summary>
		public double Alpha = 1.0;
        /// <summary>
        /// Ambient color texture.
        /// </summary>
        public string AmbientTextureFilename;
        /// <summary>
        /// Diffuse color texture.
        /// </summary>
        public string DiffuseTextureFilename;
        /// <summary>
        /// Specular color texture.
        /// </summary>
        public string SpecularTextureFilename;
        /// <summary>
        /// Specular power texture.
        /// </summary>
        public string ShininessTextureFilename;
		/// <summary>
		/// Reflection texture
		/// </summary>
		public string ReflectionTextureFilename;
		/// <summary>
		/// Bump texture.
		/// </summary>
		public string BumpTextureFilename;


		/// <summary>
		/// Material name.
		/// </summary>
		public Material_obj(string name = null)
		{
			this.Name = name;
		}


		/// <summary>
		/// Transmission.
		/// </summary>
		public double Kt
		{
			// Transmission is the complement of Alpha, e.g. Alpha 0.25 gives Kt 0.75, and the
			// default Alpha 1.0 gives 0.
			get { return 1.0 - this.Alpha; } 
		}


		/// <summary>
		/// Returns the texture file names in a fixed order (ambient, bump, diffuse, reflection,
		/// shininess, specular), skipping null and empty ones; returns an empty array when none are
		/// set. The same file used in two slots appears twice.
		/// </summary>
		public string[] GetAllImageNames()
		{
			List<string> imageNames = new List<string>();

			imageNames.Add(AmbientTextureFilename);
			imageNames.Add(BumpTextureFilename);
			imageNames.Add(DiffuseTextureFilename);
			imageNames.Add(ReflectionTextureFilename);
			imageNames.Add(ShininessTextureFilename);
			imageNames.Add(SpecularTextureFilename);

			// Remove unused slots.
			imageNames.RemoveAll(item => (item == null || item == string.Empty));

			return imageNames.ToArray();
		}
	}
}
