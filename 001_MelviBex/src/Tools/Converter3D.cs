/*
 * Splits a parsed OBJ file into one PLY object per geometry group. Parallel arrays hold each
 * group's object, group and material names in the same order. Each group is indexed on its own
 * through BuildGeometryForGame, so a corner shared by two groups becomes a separate vertex in each
 * PLY.
 */
using System.Collections.Generic;
using System.Linq;
using MelviBex.Common;
using MelviBex.Formats.StanfordPly;
using MelviBex.Formats.WavefrontObj;

namespace MelviBex.Tools
{
    public static class Converter3D
    {
        public static bool WavefrontObjFileToPlyFiles(WavefrontObjFile objfile
            , out StanfordPlyFile[] plyfiles
            , out string[] objnames
            , out string[] groupnames
            , out string[] materialnames)
        {
            List<StanfordPlyFile> list_ply = new List<StanfordPlyFile>();
            List<string> list_objs = new List<string>();
            List<string> list_groups = new List<string>();
            List<string> list_mats = new List<string>();
            foreach (Geometry_obj one_geometry in objfile.Geometrys)
            {

                list_objs.Add(one_geometry.ObjectName);
                list_groups.Add(one_geometry.GroupName);
                list_mats.Add(one_geometry.MaterialName);
                StanfordPlyFile one_ply = new StanfordPlyFile();
                list_ply.Add(one_ply);

                HashSet<VertexsIndice> uniqueVertexsIndices;
                List<int> list_tri_is;
                bool result = one_geometry.BuildGeometryForGame(out uniqueVertexsIndices, out list_tri_is);
                foreach (VertexsIndice one in uniqueVertexsIndices)
                {
                    // Indices are used as given into the source's coordinate, normal and texture
                    // lists; the geometry's sources must be set, as Faces also requires.
                    Vector3d tmp1 = one_geometry.sources.coordinates[one.CoordinateIndice];
                    // Starts from the coordinate plus fixed values; the normal and texture fields
                    // are overwritten below only when the corner carries those indices.
                    Vertex one_vertex = new Vertex(tmp1.X, tmp1.Y, tmp1.Z, 0, 0, 0, 0, 0, 1, 1, 1, 1);
                    if (one.NormalIndice.HasValue)
                    {
                        Vector3d tmp2 = one_geometry.sources.vertexNormals[one.NormalIndice.Value];
                        one_vertex.nx = tmp2.X;
                        one_vertex.ny = tmp2.Y;
                        one_vertex.nz = tmp2.Z;
                    }
                    if (one.TextureCoordinateIndice.HasValue)
                    {
                        Vector2d tmp3 = one_geometry.sources.textureCoordinates[one.TextureCoordinateIndice.Value];
                        one_vertex.s = tmp3.x;
                        one_vertex.t = tmp3.y;
                    }
                    one_ply.listVertex.Add(one_vertex);
                }
                // list_tri_is holds whole triangles, three entries each, so stepping by three
                // turns each triple into one three-vertex PLY face.
                for (int ii = 0; ii < list_tri_is.Count; ii += 3)
                {
                    Face_ply one_face = new Face_ply();
                    one_face.vertex.Add(list_tri_is[ii]);
                    one_face.vertex.Add(list_tri_is[ii + 1]);
                    one_face.vertex.Add(list_tri_is[ii + 2]);
                    one_ply.listFaces.Add(one_face);
                }
            }
            plyfiles = list_ply.ToArray();
            objnames = list_objs.ToArray();
            groupnames = list_groups.ToArray();
            materialnames = list_mats.ToArray();
            // Always true; failures surface as exceptions.
            return true;
        }
    }
}
