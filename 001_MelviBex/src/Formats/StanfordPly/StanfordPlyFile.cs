/*
 * Writes vertices and polygon faces as an ASCII PLY file: a header declaring the vertex count, the
 * per-vertex properties and the face count, then one text line per vertex and one per face.
 * Face_ply holds the vertex indices of one face, and StanfordPlyFile holds both lists, which the
 * caller fills before calling SaveToFile.
 */
using MelviBex.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MelviBex.Formats.StanfordPly
{
    public class Face_ply
    {
        /// <summary>
        /// Indices are written out unchanged, so they must already be zero-based positions in
        /// listVertex, as PLY face lists expect.
        /// </summary>
        public List<int> vertex = new List<int>();
    }
    public class StanfordPlyFile
    {
        public List<Vertex> listVertex = new List<Vertex>();
        public List<Face_ply> listFaces = new List<Face_ply>();
        /// <summary>
        /// The same hasNormals and hasUvs flags decide both the header properties and the columns
        /// written for each vertex. Each vertex line therefore has 3, 5, 6 or 8 numbers, matching
        /// the header.
        /// </summary>
        public void SaveToFile(string filepath, bool hasNormals, bool hasUvs)
        {
            string dir = Path.GetDirectoryName(filepath);
            if(!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // FileMode.Create overwrites any existing file at this path.
            FileStream fs = new FileStream(filepath, FileMode.Create);
            StreamWriter srOut = new StreamWriter(fs, Encoding.ASCII);

            srOut.WriteLine("ply");
            srOut.WriteLine("format ascii 1.0");
            srOut.WriteLine("comment This is a comment!");
            srOut.WriteLine("element vertex " + listVertex.Count);
            srOut.WriteLine("property double x");
            srOut.WriteLine("property double y");
            srOut.WriteLine("property double z");
            if (hasNormals)
            {
                srOut.WriteLine("property double nx");
                srOut.WriteLine("property double ny");
                srOut.WriteLine("property double nz");
            }
            if (hasUvs)
            {
                srOut.WriteLine("property double s");
                srOut.WriteLine("property double t");
            }
            srOut.WriteLine("element face " + listFaces.Count);
            srOut.WriteLine("property list uchar uint vertex_indices");
            srOut.WriteLine("end_header");
            for (int i = 0; i < this.listVertex.Count; i++)
            {
                // Numbers are formatted with the invariant culture, so the decimal separator is
                // always a point, as PLY readers expect.
                string v = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", listVertex[i].x, listVertex[i].y, listVertex[i].z);
                if (hasNormals)
                    v += string.Format(CultureInfo.InvariantCulture, " {0} {1} {2}", listVertex[i].nx, listVertex[i].ny, listVertex[i].nz);
                if (hasUvs)
                    v += string.Format(CultureInfo.InvariantCulture, " {0} {1}", listVertex[i].s, listVertex[i].t);
                srOut.WriteLine(v);
            }
            for (int i = 0; i < this.listFaces.Count; i++)
            {
                // Each face line starts with its index count, so a face with indices 0, 1, 2
                // becomes "3 0 1 2".
                string v = "" + listFaces[i].vertex.Count;
                foreach (var n in listFaces[i].vertex)
                {
                    v += " " + n;
                }
                srOut.WriteLine(v);
            }
            srOut.Flush();
            srOut.Close(); fs.Close();
        }
    }
}
