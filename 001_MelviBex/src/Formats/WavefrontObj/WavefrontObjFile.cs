/*
 * Reads Wavefront OBJ text into lists of vertex positions, texture coordinates, normals and faces,
 * and splits the faces into geometries by object, group and material. Parse walks the stream line
 * by line: ReadLine joins lines continued with a trailing backslash, the line's keyword picks a
 * case, and the c-prefixed helpers turn tokens into numbers, vectors and faces. The fields
 * faceStart, currentObj, currentGroup and currentMaterial carry state between lines. Each o, g or
 * usemtl case calls FinishCurrentGeometry before changing a name, so the faces read so far are
 * filed under the names they were read with.
 */
using MelviBex.Common;
using System;
using RaltaRel.Formats.WavefrontObj;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace MelviBex.Formats.WavefrontObj
{
    public class WavefrontObjFile
    {
        #region 数据
        public string mtllib = null;
        //顶点信息
        //顶点坐标
        public List<Vector3d> coordinates = new List<Vector3d>();
        //顶点UV
        public List<Vector2d> textureCoordinates = new List<Vector2d>();
        //顶点法线
        public List<Vector3d> vertexNormals = new List<Vector3d>();
        //面列表
        public List<Face_obj> faces = new List<Face_obj>();
        //光滑组列表<GroupId,Face Index List>
        public Dictionary<int, List<int>> smoothingGroups = new Dictionary<int, List<int>>();
        //几何体列表
        public List<Geometry_obj> Geometrys = new List<Geometry_obj>();
        //对象列表
        public Dictionary<string, List<Geometry_obj>> objs = new Dictionary<string, List<Geometry_obj>>();
        //组列表
        public Dictionary<string, List<Geometry_obj>> groups = new Dictionary<string, List<Geometry_obj>>();
        //材质列表
        public Dictionary<string, List<Geometry_obj>> mtls = new Dictionary<string, List<Geometry_obj>>();
        #endregion
        /// <summary>
        /// Appends physical lines while the gathered text ends with a backslash, and returns the
        /// joined text with the backslashes kept in it. If the stream ends before a line is
        /// complete, it returns null.
        /// </summary>
        string ReadLine(StreamReader streamReader)
        {
            string rs = "";
            while (!streamReader.EndOfStream)
            {
                string line = streamReader.ReadLine();
                rs += line;
                if (rs.EndsWith("\\"))
                {
                    continue;
                }
                return rs;
            }
            return null;
        }
        //转换操作
        private double cd(string v)
        {
            // The invariant culture makes "1.5" parse as one and a half whatever the machine's
            // locale.
            return Convert.ToDouble(v.Trim(), CultureInfo.InvariantCulture);
        }
        private double cf(string v)
        {
            return Convert.ToSingle(v.Trim());
        }
        private int ci(string v)
        {
            return Convert.ToInt32(v.Trim());
        }
        private Vector2d cv2(String[] p)
        {
            return new Vector2d(cd(p[1]), cd(p[2]));
        }
        private Vector3d cv3(string[] p)
        {
            return new Vector3d(cd(p[1]), cd(p[2]), cd(p[3]));
        }
        private Color cc(String[] p)
        {
            return new Color(cf(p[1]), cf(p[2]), cf(p[3]), 1);
        }
        /// <summary>
        /// Turns the tokens after the face keyword into index triples, converting OBJ's one-based
        /// and negative indices into zero-based list positions.
        /// </summary>
        private Face_obj cf(string[] p)
        {
            Face_obj addFace = new Face_obj();
            for (int i = 1; i < p.Length; i++)
            {
                // A "v//vn" token splits into three parts with an empty middle part, and that
                // empty part is skipped below.
                string[] indice = p[i].Split(new char[] { '/' });
                VertexsIndice vInd = new VertexsIndice();
                vInd.CoordinateIndice = ci(indice[0]);
                // Negative indices count back from the end of what has been read so far: with 10
                // coordinates, -1 becomes 9 (the last one), while 3 becomes 2.
                if (vInd.CoordinateIndice < 0)
                {
                    vInd.CoordinateIndice = coordinates.Count + vInd.CoordinateIndice;
                }
                else
                {
                    vInd.CoordinateIndice--;
                }
                if (indice.Length >= 2 && indice[1].Trim().Length > 0)
                {
                    vInd.TextureCoordinateIndice = ci(indice[1]);
                    if (vInd.TextureCoordinateIndice < 0)
                    {
                        vInd.TextureCoordinateIndice = textureCoordinates.Count + vInd.TextureCoordinateIndice;
                    }
                    else
                    {
                        vInd.TextureCoordinateIndice = vInd.TextureCoordinateIndice - 1;
                    }
                }
                // A normal index is read only when a third part exists, so a "v/vt" token gets no
                // normal.
                if (indice.Length >= 3)
                {
                    vInd.NormalIndice = ci(indice[2]);
                    if (vInd.NormalIndice < 0)
                    {
                        vInd.NormalIndice = vertexNormals.Count + vInd.NormalIndice;
                    }
                    else
                    {
                        vInd.NormalIndice = vInd.NormalIndice - 1;
                    }
                }
                addFace.FaceIndices.Add(vInd);
            }
            return addFace;
        }
        /// <summary>
        /// Position in faces where the geometry now being collected begins.
        /// </summary>
        int faceStart = 0;
        string currentMaterial="default";
        string currentObj="default";
        string currentGroup = "default";
        /// <summary>
        /// Turns the faces added since faceStart into one Geometry_obj under the current object,
        /// group and material names, and lists it in Geometrys and in each of the three name
        /// dictionaries. With faceStart 4 and 10 faces, it covers faces 4 to 9 (length 6) and moves
        /// faceStart to 10. A run with no faces adds nothing, so back-to-back g or usemtl lines
        /// create no empty geometries.
        /// </summary>
        void FinishCurrentGeometry()
        {
            int faceLen = faces.Count - faceStart;
            if (faceLen <= 0)
            {
                return;
            }
            Geometry_obj nG = new Geometry_obj(faceStart, faceLen, currentObj, currentMaterial, currentGroup);
            nG.sources=this;
            Geometrys.Add(nG);

            if (!objs.ContainsKey(currentObj))
            {
                objs.Add(currentObj, new List<Geometry_obj>());
            }
            if (!groups.ContainsKey(currentGroup))
            {
                groups.Add(currentGroup, new List<Geometry_obj>());
            }
            if (!mtls.ContainsKey(currentMaterial))
            {
                mtls.Add(currentMaterial, new List<Geometry_obj>());
            }
            objs[currentObj].Add(nG);
            groups[currentGroup].Add(nG);
            mtls[currentMaterial].Add(nG);

            this.faceStart = faces.Count;
        }
        public void Parse(Stream inputstream)
        {
            // Resetting all lists and current names lets one instance parse several streams
            // without mixing their results.
            this.coordinates.Clear();
            this.textureCoordinates.Clear();
            this.vertexNormals.Clear();
            this.faces.Clear();
            this.smoothingGroups.Clear();
            this.Geometrys.Clear();
            this.objs.Clear();
            this.groups.Clear();
            this.mtls.Clear();
            this.faceStart = 0;
            this.currentMaterial = "default";
            this.currentObj = "default";
            this.currentGroup = "default";
            StreamReader srIn = new StreamReader(inputstream);
            while (!srIn.EndOfStream)
            {
                string line = ReadLine(srIn);
                line = line.Trim(new char[] { ' ', '\t' });
                // Collapsing whitespace to single spaces makes the split yield one token per
                // field, with the keyword in p[0].
                line = Regex.Replace(line, @"\s+", " ");
                string[] p = line.Split(" ".ToCharArray());
                switch (KeywordMapper.ParseKeyword(line))
                {
                    case KeywordType.UnrecognizedKeyword:
                    case KeywordType.UnimplementedKeyword:
                    case KeywordType.Comment:
                    case KeywordType.Line:
                        continue;
                    case KeywordType.Face:
                        {
                            faces.Add(cf(p));
                        }
                        break;
                    case KeywordType.Group:
                        {
                            FinishCurrentGeometry();
                            // A bare "g" with no name switches back to the "default" group.
                            this.currentGroup = p.Length > 1 ? p[1].Trim() : "default";
                        }
                        break;
                    case KeywordType.UseMaterial:
                        {
                            FinishCurrentGeometry();
                            this.currentMaterial = p[1].Trim();
                        }
                        break;
                    case KeywordType.ObjectName:
                        {
                            FinishCurrentGeometry();
                            this.currentObj = p[1].Trim();
                        }
                        break;
                    case KeywordType.MaterialLibrary:
                        this.mtllib = p[1].Trim();
                        break;
                    case KeywordType.SmoothingGroup:
                        break;
                    case KeywordType.GeometricVertex:
                        {
                            coordinates.Add(cv3(p));
                        }
                        break;
                    case KeywordType.VertexNormal:
                        {
                            vertexNormals.Add(cv3(p));
                        }
                        break;
                    case KeywordType.TextureVertex:
                        {
                            textureCoordinates.Add(cv2(p));
                        }
                        break;
                }
            }
            // Closes the faces after the last o, g or usemtl line, since no later keyword would
            // close them.
            FinishCurrentGeometry();
        }
    }
}
