/*
 * Maps the first word of an OBJ or MTL line to a KeywordType so parsers can switch on it. The
 * table is built once in the static constructor. Lookups are exact and case-sensitive, so "Ka" is
 * known but "ka" is not. Mapping throws for unknown text, while ParseKeyword turns any lookup
 * failure into UnrecognizedKeyword.
 */
using System;
using RaltaRel.Formats.WavefrontObj;
using System.Collections.Generic;

namespace MelviBex.Formats.WavefrontObj
{
    /// <summary>
    /// 关键词类型，用于遇见的关键词不同，解析不同,映射为Enum
    /// </summary>
    internal static class KeywordMapper
    {
        /// <summary>
        /// 关键词映射表
        /// </summary>
        private static Dictionary<string, KeywordType> Mapper;
        /// <summary>
        /// 初始化关键词映射表
        /// </summary>
        static KeywordMapper()
        {
            // Dictionary.Add throws on a repeated key, so adding an existing keyword here would
            // make the static constructor fail and the type unusable.
            Mapper = new Dictionary<string, KeywordType>();
            // The empty key catches blank lines and lines starting with a space, whose first split
            // token is empty.
            Mapper.Add("", KeywordType.None);
            Mapper.Add("#", KeywordType.Comment);
            Mapper.Add("$", KeywordType.Comment); // mixed stuff
            Mapper.Add("v", KeywordType.GeometricVertex);
            Mapper.Add("vn", KeywordType.VertexNormal);
            Mapper.Add("vt", KeywordType.TextureVertex);
            // Several spellings can share one KeywordType, as f and fo do here and bump and
            // map_bump do below, so callers handle both in one case.
            Mapper.Add("f", KeywordType.Face);
            Mapper.Add("fo", KeywordType.Face);  // mixed stuff
            Mapper.Add("g", KeywordType.Group);
            Mapper.Add("l", KeywordType.Line);
            Mapper.Add("o", KeywordType.ObjectName);
            Mapper.Add("s", KeywordType.SmoothingGroup);
            Mapper.Add("mtllib", KeywordType.MaterialLibrary);
            Mapper.Add("usemtl", KeywordType.UseMaterial);
            Mapper.Add("usemap", KeywordType.UseMap);
            // Keywords that are recognised but not parsed map to UnimplementedKeyword, so callers
            // can tell them apart from unknown words.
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
            // Material keywords share the table with geometry keywords; the MTL parser skips the
            // geometry types.
            Mapper.Add("newmtl", KeywordType.NewMaterial);
            Mapper.Add("illum", KeywordType.IlluminationMode);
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
            Mapper.Add("bump", KeywordType.BumpTextureFilename);
            Mapper.Add("map_Kd", KeywordType.DiffuseTextureFilename);
            Mapper.Add("map_Ks", KeywordType.SpecularTextureFilename);
            Mapper.Add("map_Ns", KeywordType.ShininessTextureFilename);
            Mapper.Add("map_refl", KeywordType.ReflectionTextureFilename);
            Mapper.Add("refl", KeywordType.ReflectionTextureFilename);
            Mapper.Add("sharpness", KeywordType.Sharpness);
        }
        /// <summary>
        /// 根据字符串获取KeywordType
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static KeywordType Mapping(string str)
        {
            // The indexer throws KeyNotFoundException for text not in the table, and
            // ArgumentNullException for null.
            return KeywordMapper.Mapper[str];
        }
        /// <summary>
        /// 给出行，解析当前行含有的关键词的类型
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static KeywordType ParseKeyword(string line)
        {
            // Splitting on a single space means a keyword followed by a tab stays joined to the
            // rest, e.g. "v\t1" is looked up whole; the MTL parser collapses whitespace runs to
            // single spaces before calling this.
            var availableKeywords = line.Split(' ');
            try
            {
                return KeywordMapper.Mapper[availableKeywords[0]];
            }
            catch (Exception)
            {
                // Any failure in the lookup, chiefly an unknown first word, becomes
                // UnrecognizedKeyword instead of propagating.
                return KeywordType.UnrecognizedKeyword;
            }
        }
    }
}
