/*
 * Parses Wavefront geometry text into flat lists of positions, texture coordinates, normals and
 * faces, and cuts the face list into runs wherever the object, group or material changes. Each run
 * becomes a Geometry_obj holding its start and count in the shared face list, and it is filed
 * under its object, group and material names. faceStart and the three current names are the state
 * shared between Parse, the keyword cases and FinishCurrentGeometry. WavefrontObjLoader opens the
 * .obj file, parses it and, when a material library is named, parses that file from the same
 * directory with WavefrontMtlFile.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using RaltaRel.Geometry;
using RaltaRel.Geometry.Body;
using RaltaRel.Common;
using MelviBex.Formats.WavefrontObj;
namespace RaltaRel.Formats.WavefrontObj
{
    /// <summary>
    /// 用于保存Wavefront .obj格式文件的类: http://en.wikipedia.org/wiki/Wavefront_.obj_file
    /// </summary>
    public class WavefrontObjFile
    {
        /// <summary>
        /// Set from the mtllib line, and a later mtllib line overwrites it. It stays null when the
        /// file names none, which makes the loader skip material parsing.
        /// </summary>
        public string mtllib;
        public List<Vector3d> coordinates = new List<Vector3d>();
        public List<Vector2d> textureCoordinates = new List<Vector2d>();
        public List<Vector3d> vertexNormals = new List<Vector3d>();
        public List<Face_obj> faces = new List<Face_obj>();
        public Dictionary<int, List<int>> smoothingGroups = new Dictionary<int, List<int>>();

        /// <summary>
        /// Every non-empty face run in file order; each run also appears once in each of objs,
        /// groups and mtls.
        /// </summary>
        public List<Geometry_obj> Geometrys = new List<Geometry_obj>();

        public Dictionary<string, List<Geometry_obj>> objs = new Dictionary<string, List<Geometry_obj>>();
        public Dictionary<string, List<Geometry_obj>> groups = new Dictionary<string, List<Geometry_obj>>();
        public Dictionary<string, List<Geometry_obj>> mtls = new Dictionary<string, List<Geometry_obj>>();
        /// <summary>
        /// Index in faces of the first face not yet assigned to a run; the open run is
        /// faces[faceStart .. faces.Count).
        /// </summary>
        int faceStart = 0;
        /// <summary>
        /// These names apply to faces seen before any usemtl, o or g line.
        /// </summary>
        string currentMaterial = "default";
        string currentObj = "default";
        string currentGroup = "default";

        /// <summary>
        /// Joins backslash-continued lines the same way as the material parser and returns null if
        /// the stream ends mid-continuation.
        /// </summary>
        private string ReadLine(StreamReader streamReader)
        {
            string str = string.Empty;
            while (!streamReader.EndOfStream)
            {
                string line = streamReader.ReadLine();
                str += line;
                if (!str.EndsWith(@"\"))
                    return str;
            }
            return null;
        }

        private double cd(string v) { return System.Convert.ToDouble(v.Trim(), System.Globalization.CultureInfo.InvariantCulture); }
        /// <summary>
        /// Parses through single precision, so colour channels carry float rounding although a
        /// double is returned.
        /// </summary>
        private double cf(string v) { return System.Convert.ToSingle(v.Trim(), System.Globalization.CultureInfo.InvariantCulture); }
        private int ci(string v) { return System.Convert.ToInt32(v.Trim()); }

        private Vector2d cv2(string[] p) { return new Vector2d(cd(p[1]), cd(p[2])); }
        private Vector3d cv3(string[] p) { return new Vector3d(cd(p[1]), cd(p[2]), cd(p[3])); }
        private RaltaRel.Common.Color cc(string[] p) { return new RaltaRel.Common.Color(cf(p[1]), cf(p[2]), cf(p[3]), 1); }

        /// <summary>
        /// An overload of cf chosen by its string-array parameter: it turns each "v", "v/vt",
        /// "v//vn" or "v/vt/vn" token after the keyword into zero-based indices.
        /// </summary>
        private Face_obj cf(string[] p)
        {
            Face_obj _face = new Face_obj();

            //Convert 'strings' into INTs
            for (int i = 1; i < p.Length; i++)
            {
                string[] temp = p[i].Split('/');

                VertexsIndice fp = new VertexsIndice();
                fp.CoordinateIndice = ci((temp[0]));
                // A positive index is one-based and is decremented; a negative one counts back
                // from the items read so far. With 8 coordinates, "3" becomes 2 and "-1" becomes
                // 7, so relative indices depend on which v lines came before this face.
                if (fp.CoordinateIndice < 0) { fp.CoordinateIndice = coordinates.Count + fp.CoordinateIndice; }
                else { fp.CoordinateIndice--; }
                // With "v//vn" the middle token is empty and no texture index is read.
                if (temp.Length >= 2 && temp[1].Trim().Length > 0)
                {
                    fp.TextureCoordinateIndice = ci(temp[1]);
                    if (fp.TextureCoordinateIndice < 0) { fp.TextureCoordinateIndice = textureCoordinates.Count + fp.TextureCoordinateIndice; }
                    else { fp.TextureCoordinateIndice--; }
                }
                // The normal index is read whenever a third slash-separated part exists, as in
                // "v//vn" or "v/vt/vn".
                if (temp.Length >= 3)
                {
                    fp.NormalIndice = ci(temp[2]);
                    if (fp.NormalIndice < 0) { fp.NormalIndice = vertexNormals.Count + fp.NormalIndice; }
                    else { fp.NormalIndice--; }
                }

                _face.FaceIndices.Add(fp);
            }

            return _face;
        }

        /// <summary>
        /// Closes the open run: with faceStart 10 and 14 faces it records a run of 4 faces starting
        /// at 10, then moves faceStart to 14. It records nothing when no face arrived since the
        /// last cut, so back-to-back g, o or usemtl lines add no empty runs.
        /// </summary>
        void FinishCurrentGeometry()
        {
            int facecount = faces.Count - faceStart;
            if (facecount <= 0)
                return;

            Geometry_obj geo = new Geometry_obj(faceStart, facecount, currentObj, currentMaterial, currentGroup);
            // The run is given the whole face list, not a copy of its slice; its start and count
            // pick out its faces.
            geo.sources = new MelviBex.Formats.WavefrontObj.WavefrontObjFile() { faces = this.faces };
            Geometrys.Add(geo);

            // Each name gets its list the first time a run uses it.
            if (!objs.ContainsKey(currentObj))
                objs.Add(currentObj, new List<Geometry_obj>());
            if (!groups.ContainsKey(currentGroup))
                groups.Add(currentGroup, new List<Geometry_obj>());
            if (!mtls.ContainsKey(currentMaterial))
                mtls.Add(currentMaterial, new List<Geometry_obj>());

            objs[currentObj].Add(geo);
            groups[currentGroup].Add(geo);
            mtls[currentMaterial].Add(geo);

            faceStart = faces.Count;
        }

        /// <summary>
        /// Parses the specified wavefront file.
        /// 解析.obj文件
        /// </summary>
        /// <param name="inputstream">The input stream.</param>
        public void Parse(Stream inputstream)
        {
            // Resets the lists, indexes and run state, so the same object can parse another
            // stream.
            coordinates.Clear();
            textureCoordinates.Clear();
            vertexNormals.Clear();
            faces.Clear();
            smoothingGroups.Clear();

            Geometrys.Clear();
            objs.Clear();
            groups.Clear();
            mtls.Clear();

            faceStart = 0;
            currentMaterial = "default";
            currentObj = "default";
            currentGroup = "default";

            // Use a StreamReader to read the contents of the file
            System.IO.StreamReader streamReader = new System.IO.StreamReader(inputstream);

            // Read the file's contents into our lists
            while (!streamReader.EndOfStream)
            {
                string line = ReadLine(streamReader);
                line = line.Trim(new char[] { ' ', '\t' });
                line = Regex.Replace(line, @"\s+", " ");

                // Whitespace has been collapsed, so p[0] is the keyword and the values start at
                // p[1].
                string[] p = line.Split(" ".ToCharArray());

                switch (KeywordMapper.ParseKeyword(line))
                {
                    case KeywordType.UnrecognizedKeyword: break;
                    case KeywordType.UnimplementedKeyword: break;
                    case KeywordType.Comment: break;
                    case KeywordType.Face: faces.Add(cf(p)); break;
                    // The open run is closed before the name changes, so faces read earlier keep
                    // the old group; a bare "g" returns to "default".
                    case KeywordType.Group: FinishCurrentGeometry(); currentGroup = p.Length > 1 ? p[1].Trim() : "default"; break;
                    // Same ordering as for groups: earlier faces keep the previous material.
                    case KeywordType.UseMaterial: FinishCurrentGeometry(); currentMaterial = p[1].Trim(); break;
                    case KeywordType.ObjectName: FinishCurrentGeometry(); currentObj = p[1].Trim(); break;
                    // Only the first library name on the line is kept.
                    case KeywordType.MaterialLibrary: mtllib = p[1].Trim(); break;
                    case KeywordType.SmoothingGroup: break;
                    case KeywordType.GeometricVertex: this.coordinates.Add(cv3(p)); break;
                    case KeywordType.VertexNormal: this.vertexNormals.Add(cv3(p)); break;
                    case KeywordType.TextureVertex: this.textureCoordinates.Add(cv2(p)); break;
                    case KeywordType.Line: break;
                    default: break;

                }
            }

            // Closes the run for faces after the last o, g or usemtl line, which no keyword would
            // otherwise close.
            FinishCurrentGeometry();
        }
    }

    /// <summary>
    /// Does all its work in the constructor: after construction objfile is filled and mtlfile is
    /// filled or left null.
    /// </summary>
    public class WavefrontObjLoader
    {
        public WavefrontMtlFile mtlfile;
        public WavefrontObjFile objfile;

        public string obj_filepath;
        public string mtl_filepath;
        public string base_path;

        public WavefrontObjLoader(string objfilepath)
        {
            obj_filepath = objfilepath;
            // The material library is looked up relative to the directory of the .obj file.
            base_path = Path.GetDirectoryName(objfilepath);

            // FileMode.Open requires the file to exist and throws otherwise.
            FileStream fs = new FileStream(objfilepath, FileMode.Open);
            objfile = new WavefrontObjFile();
            objfile.Parse(fs);
            fs.Close();

            // Without an mtllib line, mtlfile and mtl_filepath stay null.
            if (objfile.mtllib != null)
            {
                mtl_filepath = base_path + "/" + objfile.mtllib;

                fs = new FileStream(mtl_filepath, FileMode.Open);
                mtlfile = new WavefrontMtlFile();
                mtlfile.ParseMtlFile(fs);
                fs.Close();
            }
        }
    }
}
