/*
 * Keyword kinds for reading Wavefront OBJ and MTL files: geometry, grouping, material and texture
 * statements.
 */
namespace RaltaRel.Formats.WavefrontObj
{
    internal enum KeywordType
    {
        /// <summary>
        /// The first four are non-keyword outcomes: none, invalid, unrecognized, and recognized but
        /// unimplemented.
        /// </summary>
        None, InvalidKeyword,
        UnrecognizedKeyword, UnimplementedKeyword,
        Comment, Face,
        Group, MaterialLibrary,
        ObjectName, SmoothingGroup,
        UseMaterial, GeometricVertex,
        VertexNormal, TextureVertex,
        IlluminationMode, Ambient,
        Diffuse, Specular,
        Emissive, AmbientTextureFilename, 
        BumpTextureFilename,
        DiffuseTextureFilename,
        ReflectionTextureFilename,
        SpecularTextureFilename,
        ShininessTextureFilename,
        NewMaterial, RefractionIndex,
        Shininess, Sharpness,
        Transparency, Point3d,
        Line, Curve,
        Curve2D, Surface,
        MergingGroup, Call, UseMap,Alpha_d,Alpha_tr
    }
}
