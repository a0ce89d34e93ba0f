/*
 * Turns OBJ faces into indexed triangle data. A VertexsIndice holds the coordinate, normal and
 * texture indices of one face corner. Its Equals and GetHashCode let equal corners collapse into
 * one shared vertex in hash collections. A Geometry_obj is a run of FaceCount faces starting at
 * FirstFaceIndex in its sources file's face list, read lazily through Faces, so sources must be
 * set first. The build methods number each distinct corner in order of first sight and fan each
 * face into triangles that refer to those numbers.
 */
using MelviBex.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelviBex.Formats.WavefrontObj
{
    /// <summary>
    /// obj文件中顶点的索引，可以看出对应一个唯一的顶点属性，当有重复时，表示共享顶点
    /// </summary>
    public class VertexsIndice
    {
        /// <summary>
        /// 坐标集的索引
        /// </summary>
        public int CoordinateIndice = 0;
        /// <summary>
        /// 法线集的索引，该项是可选项
        /// </summary>
        public int? NormalIndice = null; //  Optional
        /// <summary>
        /// 纹理集的索引，该项是可选项
        /// </summary>
        public int? TextureCoordinateIndice = null; //  Optional
        /// <summary>
        /// 相等比较
        /// </summary>
        /// <param name="obj">比较对象</param>
        /// <returns>true相同，反之为不相同</returns>
        public override bool Equals(object obj)
        {
            // Two indices are equal only when all three fields match, and a missing normal or
            // texture index (null) matches only another null.
            var that = this;
            var other = obj as VertexsIndice;
            return that.CoordinateIndice == other.CoordinateIndice && that.NormalIndice == other.NormalIndice && that.TextureCoordinateIndice == other.TextureCoordinateIndice;
        }
        /// <summary>
        /// 获取唯一编码，要想当前顶点是唯一的，必须是不重复的
        /// </summary>
        /// <returns>顶点属性的唯一编码</returns>
        public override int GetHashCode()
        {
            var that = this;
            // Equal indices always give equal codes, as hash sets require; different indices may
            // share a code, and Equals settles it. Missing indices count as 0, so coordinate 2,
            // normal 3, texture 4 gives 200000 + 3000 + 4 = 203004.
            return 100000 * that.CoordinateIndice + 1000 * that.NormalIndice.GetValueOrDefault() + that.TextureCoordinateIndice.GetValueOrDefault();
        }
    }
    /// <summary>
    /// Obj文件中的面，单个
    /// </summary>
    public class Face_obj
    {
        /// <summary>
        /// 单个面含有的所有顶点索引
        /// </summary>
        public List<VertexsIndice> FaceIndices = new List<VertexsIndice>();
    }
    /// <summary>
    /// obj文件中的组集合，例如，人的头，头发，身体各自是一组，单个
    /// </summary>
    public class Geometry_obj
    {
        /// <summary>
        /// 开始面的索引
        /// </summary>
        public int FirstFaceIndex;
        /// <summary>
        /// 面的数量
        /// </summary>
        public int FaceCount;
        /// <summary>
        /// 对象名
        /// </summary>
        public string ObjectName;
        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName;
        /// <summary>
        /// 组使用的材料名
        /// </summary>
        public string MaterialName;
        /// <summary>
        /// 来源文件
        /// </summary>
        public WavefrontObjFile sources = null;
        /// <summary>
        /// 实际对象，构建方式为:faces = sources.faces.GetRange(FirstFaceIndex, FaceCount);
        /// </summary>
        private List<Face_obj> faces = null;
        /// <summary>
        /// 构造函数，构造时必须指定参数
        /// </summary>
        /// <param name="firstFaceIndex">开始面的索引</param>
        /// <param name="faceCount">面的数量</param>
        /// <param name="objectName">对象名</param>
        /// <param name="materialName">材料名称</param>
        /// <param name="groupName">组名</param>
        public Geometry_obj(int firstFaceIndex, int faceCount, string objectName, string materialName, string groupName)
        {
            ObjectName = objectName;
            MaterialName = materialName;
            FirstFaceIndex = firstFaceIndex;
            FaceCount = faceCount;
            GroupName = groupName;
        }
        /// <summary>
        /// 获取单组的面集合，通过对sources的属性faces(faces = sources.faces.GetRange(FirstFaceIndex, FaceCount);)指定范围获取的
        /// </summary>
        public List<Face_obj> Faces
        {
            get
            {
                if(sources==null)
                {
                    throw new Exception("没有为当前OBJ形状指定来源");
                }
                // The range is copied from the source list once and cached; later changes to
                // FirstFaceIndex, FaceCount or sources do not reach a list already built. GetRange
                // throws if the range runs past the end of sources.faces.
                if(faces==null)
                {
                    faces = sources.faces.GetRange(FirstFaceIndex, FaceCount);
                }
                return faces;
            }
        }
        /// <summary>
        /// 通过单组面属性，构造唯一顶点索引集(对应一个顶点信息，可能共享，如果重复说明是共享顶点),返回构建面对应的三角型集，如果只有三个，构成一个三角型，如果含有多余3个的面索引,部分共享顶点，使用算法从含有多于3个点的面中，构建三角型
        /// 返回tir_is_s;
        /// </summary>
        /// <param name="uniqueVertexsIndices"></param>
        /// <param name="list_tir_is"></param>
        /// <returns></returns>
        public bool BuildGeometryForGame(out HashSet<VertexsIndice> uniqueVertexsIndices, out List<int> list_tir_is)
        {
            uniqueVertexsIndices = new HashSet<VertexsIndice>();
            list_tir_is = new List<int>();
            // Maps each distinct corner to its number, which is the set's size when the corner is
            // first met, so numbers run 0, 1, 2 without gaps.
            Dictionary<VertexsIndice, int> VIDict = new Dictionary<VertexsIndice, int>();
            foreach (var face in Faces)
            {
                foreach (var index in face.FaceIndices) //  Save all of the unique VertexsIndice in a set
                {
                    // Every corner of the face is registered before any of its triangles is
                    // emitted, so the dictionary lookups below always find their keys.
                    if (!uniqueVertexsIndices.Contains(index))
                    {
                        VIDict.Add(index, uniqueVertexsIndices.Count);
                        uniqueVertexsIndices.Add(index);
                    }
                }
                // Fan triangulation around the first corner: a face of n corners gives n - 2
                // triangles, e.g. corners a, b, c, d give (a, b, c) and (a, c, d). Faces with
                // fewer than three corners add no triangles, but their corners still join the set.
                for (int i = 1; i < face.FaceIndices.Count - 1; i++) //  Change faces to triangles in the set
                {
                    list_tir_is.Add(VIDict[face.FaceIndices[0]]);
                    list_tir_is.Add(VIDict[face.FaceIndices[i]]);
                    list_tir_is.Add(VIDict[face.FaceIndices[i + 1]]);
                }
            }
            // The result is always true; failures surface as exceptions, such as Faces throwing
            // when sources is null.
            return true;
        }
        /// <summary>
        /// 直接获取所有组的属性，包括材料名词，返回所使用到的所有顶点索引唯一集，以及tri_is_s
        /// </summary>
        /// <param name="geometrys"></param>
        /// <param name="uniqueVertexsIndices"></param>
        /// <param name="list_tir_is_s"></param>
        /// <param name="list_mtl"></param>
        /// <returns></returns>
        public static bool BuildGeometrysForGame(Geometry_obj[] geometrys, out HashSet<VertexsIndice> uniqueVertexsIndices, out List<Int32[]> list_tir_is_s, out List<string> list_mtl)
        {
            // One numbering is shared across all geometries, so a corner used by several groups
            // gets one number and every triangle array refers to the same vertex set.
            Dictionary<VertexsIndice, int> VIDict = new Dictionary<VertexsIndice, int>();
            uniqueVertexsIndices = new HashSet<VertexsIndice>();
            list_tir_is_s = new List<Int32[]>();
            list_mtl = new List<string>();
            foreach (var geometry in geometrys)
            {
                // A fresh triangle list per geometry; its array and the material name are added
                // together, keeping list_tir_is_s and list_mtl parallel with one entry per
                // geometry in input order.
                List<int> list_tri_is = new List<int>();
                foreach (var face in geometry.Faces)
                {
                    foreach (var index in face.FaceIndices) //  Save all of the unique VertexsIndice in a set
                    {
                        if (!uniqueVertexsIndices.Contains(index))
                        {
                            VIDict.Add(index, uniqueVertexsIndices.Count);
                            uniqueVertexsIndices.Add(index);
                        }
                    }
                    for (int i = 1; i < face.FaceIndices.Count - 1; i++) //  Change faces to triangles in the set
                    {
                        list_tri_is.Add(VIDict[face.FaceIndices[0]]);
                        list_tri_is.Add(VIDict[face.FaceIndices[i]]);
                        list_tri_is.Add(VIDict[face.FaceIndices[i + 1]]);
                    }
                }
                list_mtl.Add(geometry.MaterialName);
                list_tir_is_s.Add(list_tri_is.ToArray());
            }

            return true;
        }
    }
}
