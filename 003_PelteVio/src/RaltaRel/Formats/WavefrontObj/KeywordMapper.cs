/*
 * Maps the first space-separated token of a Wavefront OBJ or MTL line to a KeywordType through one
 * dictionary that the static constructor fills. Geometry keywords and material keywords share this
 * table. ParseKeyword splits the line and looks up its leading token, returning
 * UnrecognizedKeyword when the lookup fails. Mapping does a bare lookup and lets failures surface
 * to the caller.
 */
using System;
using System.Collections.Generic;



namespace RaltaRel.Formats.WavefrontObj
{
	internal static class KeywordMapper
	{
		/// <summary>
		/// Filled only in the static constructor and only read afterwards; keys use the default
		/// case-sensitive string comparison.
		/// </summary>
		private static Dictionary<string, KeywordType> Mapper;

		// Static constructor
		static KeywordMapper()
		{
			Mapper = new Dictionary<string, KeywordType>();
			// Splitting a blank line gives the single token "", so blank lines map to None instead
			// of UnrecognizedKeyword.
			Mapper.Add(string.Empty, KeywordType.None);
			Mapper.Add("#", KeywordType.Comment);
			Mapper.Add("$", KeywordType.Comment);

			// Dictionary.Add throws on a duplicate key, so listing a keyword twice makes type
			// initialization fail on first use of the class.
			Mapper.Add("v", KeywordType.GeometricVertex);
			Mapper.Add("vn", KeywordType.VertexNormal);
			Mapper.Add("vt", KeywordType.TextureVertex);
			Mapper.Add("f", KeywordType.Face);
			// "fo" is an alias and yields the same Face value as "f".
			Mapper.Add("fo", KeywordType.Face);
			Mapper.Add("g", KeywordType.Group);
			Mapper.Add("l", KeywordType.Line);
			Mapper.Add("o", KeywordType.ObjectName);
			Mapper.Add("s", KeywordType.SmoothingGroup);

			Mapper.Add("mtllib", KeywordType.MaterialLibrary);
			Mapper.Add("usemtl", KeywordType.UseMaterial);
			Mapper.Add("usemap", KeywordType.UseMap);

			#region Keywords that are recognized but not imported.
			// These keywords get their own value so callers can tell a known but skipped statement
			// from an unknown one.
			Mapper.Add("bevel", KeywordType.UnimplementedKeyword);
			Mapper.Add("bmat", KeywordType.UnimplementedKeyword);
			Mapper.Add("bsp", KeywordType.UnimplementedKeyword);
			Mapper.Add("bzp", KeywordType.UnimplementedKeyword);
			Mapper.Add("c_interop", KeywordType.UnimplementedKeyword);
			Mapper.Add("cdc", KeywordType.UnimplementedKeyword);
			Mapper.Add("con", KeywordType.UnimplementedKeyword);
			Mapper.Add("cstype", KeywordType.UnimplementedKeyword);
			Mapper.Add("ctech", KeywordType.UnimplementedKeyword);
			Mapper.Add("curv", KeywordType.UnimplementedKeyword);
			Mapper.Add("curv2", KeywordType.UnimplementedKeyword);
			Mapper.Add("d_interop", KeywordType.UnimplementedKeyword);
			Mapper.Add("deg", KeywordType.UnimplementedKeyword);
			Mapper.Add("end", KeywordType.UnimplementedKeyword);
			Mapper.Add("hole", KeywordType.UnimplementedKeyword);
			Mapper.Add("lod", KeywordType.UnimplementedKeyword);
			Mapper.Add("maplib", KeywordType.UnimplementedKeyword);
			Mapper.Add("mg", KeywordType.UnimplementedKeyword);
			Mapper.Add("p", KeywordType.UnimplementedKeyword);
			Mapper.Add("param", KeywordType.UnimplementedKeyword);
			Mapper.Add("parm", KeywordType.UnimplementedKeyword);
			Mapper.Add("res", KeywordType.UnimplementedKeyword);
			Mapper.Add("scrv", KeywordType.UnimplementedKeyword);
			Mapper.Add("shadow_obj", KeywordType.UnimplementedKeyword);
			Mapper.Add("sp", KeywordType.UnimplementedKeyword);
			Mapper.Add("stech", KeywordType.UnimplementedKeyword);
			Mapper.Add("step", KeywordType.UnimplementedKeyword);
			Mapper.Add("surf", KeywordType.UnimplementedKeyword);
			Mapper.Add("trace_obj", KeywordType.UnimplementedKeyword);
			Mapper.Add("trim", KeywordType.UnimplementedKeyword);
			Mapper.Add("vp", KeywordType.UnimplementedKeyword);
            #endregion

			Mapper.Add("newmtl", KeywordType.NewMaterial);
			Mapper.Add("illum", KeywordType.IlluminationMode);
            // Matching is case-sensitive: "Ka" maps to Ambient, while "ka" gives
            // UnrecognizedKeyword through ParseKeyword.
            Mapper.Add("Ka", KeywordType.Ambient);
            Mapper.Add("Kd", KeywordType.Diffuse);
            Mapper.Add("Ks", KeywordType.Specular);
            Mapper.Add("Ke", KeywordType.Emissive);
			Mapper.Add("d", KeywordType.Alpha_d);
			Mapper.Add("Tf", KeywordType.Transparency);
            Mapper.Add("Tr", KeywordType.Alpha_tr);
            Mapper.Add("Ns", KeywordType.Shininess);
            Mapper.Add("Ni", KeywordType.RefractionIndex);
            Mapper.Add("map_Ka", KeywordType.AmbientTextureFilename);
            Mapper.Add("map_bump", KeywordType.BumpTextureFilename);
            // "bump" and "map_bump" both map to BumpTextureFilename, as "refl" and "map_refl" both
            // map to ReflectionTextureFilename.
            Mapper.Add("bump", KeywordType.BumpTextureFilename);
            Mapper.Add("map_Kd", KeywordType.DiffuseTextureFilename);
            Mapper.Add("map_Ks", KeywordType.SpecularTextureFilename);
            Mapper.Add("map_Ns", KeywordType.ShininessTextureFilename);
            Mapper.Add("map_refl", KeywordType.ReflectionTextureFilename);
            Mapper.Add("refl", KeywordType.ReflectionTextureFilename);
			Mapper.Add("sharpness", KeywordType.Sharpness);
		}

		public static KeywordType Mapping(string str)
		{
			// Throws KeyNotFoundException for an unknown keyword and ArgumentNullException for
			// null.
			return Mapper[str];
		}

		/// <summary>
		/// Parses the first part of line to get the keyword.
		/// </summary>
		/// <param name="line">Line that contains the Keyword.</param>
		/// <returns>If failed, then returns <see cref="KeywordType.UnrecognizedKeyword"/>.</returns>
		public static KeywordType ParseKeyword(string line)
		{
			// Splits only on single spaces. "usemtl red" gives ["usemtl","red"], which maps to
			// UseMaterial. A leading space gives "" and so None, and "v\t1" stays one token and is
			// unrecognized.
			string[] lineParts = line.Split(' '); // Position 0 is Keyword.

			// The try covers only the lookup, so a null line throws at Split above it.
			try
			{
				return Mapper[ lineParts[0] ];
			}
			catch (Exception)
			{
				return KeywordType.UnrecognizedKeyword;
			}
		}
	}
}
