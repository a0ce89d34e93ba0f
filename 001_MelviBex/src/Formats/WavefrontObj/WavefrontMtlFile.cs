/*
 * Reads an MTL material library into a dictionary of Material_obj keyed by name. ParseMtlFile
 * reads logical lines, joining those that end in a backslash, and normalises their whitespace. It
 * classifies each line with KeywordMapper and writes recognised properties into the material
 * opened by the latest newmtl line. After parsing, an entry named "default" is always present: the
 * built-in white, opaque one, or the file's own. GetAllMaterials and GetAllImageNames then read
 * from the filled library.
 */
using System;
using RaltaRel.Formats.WavefrontObj;
using System.Collections.Generic;
using System.Linq;
using MelviBex.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

namespace MelviBex.Formats.WavefrontObj
{
    /// <summary>
    /// Mtl文件格式
    /// </summary>
    public class WavefrontMtlFile
    {
        /// <summary>
        /// 默认材料
        /// </summary>
        public Material_obj defaultMaterial = new Material_obj() { Name = "default", Alpha = 1, Diffuse = new Color((byte)255, (byte)255, (byte)255, (byte)255) };
        /// <summary>
        /// 自定义材料的库，以材料名称为Key的Dictionary
        /// </summary>
        public Dictionary<string, Material_obj> materialLibrary = new Dictionary<string, Material_obj>();

        /// <summary>
        /// 读取一行，当读取到当前行的末尾字符是'\'时，接着读取下行,辅助方法
        /// </summary>
        /// <param name="streamReader"></param>
        /// <returns></returns>
        private string ReadLine(StreamReader streamReader)
        {
            // Physical lines are appended while the text so far ends in a backslash; the backslash
            // is not removed from the joined text.
            string result = "";
            while (!streamReader.EndOfStream)
            {
                String tmp_str = streamReader.ReadLine();
                result += tmp_str;
                if (!result.EndsWith("\\"))
                {
                    return result;
                }
            }
            // Null means the stream ended before any line without a trailing backslash was read,
            // including a stream already at its end.
            return null;
        }
        /// <summary>
        /// 转换为单双精度，辅助方法
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private double cf(string v)
        {
            // Parsed in single precision and then widened, so values keep only float precision.
            // The number format is culture-invariant.
            return Convert.ToSingle(v.Trim(), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// 转换为整数，辅助方法
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private int ci(string v)
        {
            // Unlike cf, this parse uses the current culture's number format.
            return Convert.ToInt32(v.Trim());
        }
        /// <summary>
        /// 转换为颜色，辅助方法
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Color cc(string[] p)
        {
            // Uses tokens 1 to 3 of the split line as the three colour components with a fourth
            // value of 1; the line needs at least four tokens or the indexing throws.
            return new Color(cf(p[1]),cf(p[2]),cf(p[3]),1);
        }
        /// <summary>
        /// 解析材料文件
        /// </summary>
        /// <param name="inputstream">材料文件的流</param>
        public void ParseMtlFile(Stream inputstream)
        {
            var t_textreader = new StreamReader(inputstream);
            // Each parse replaces any earlier materials. "default" is added first, so a file that
            // defines its own "default" replaces it in the library.
            materialLibrary.Clear();
            materialLibrary.Add(defaultMaterial.Name, defaultMaterial);
            // Property lines write to this material, so each must follow a newmtl line; before
            // one, lastMaterial is null.
            Material_obj lastMaterial = null;
            while (!t_textreader.EndOfStream)
            {
                var line = ReadLine(t_textreader);
                // Trimming and collapsing whitespace runs to one space let the single-space splits
                // here and in ParseKeyword yield clean tokens, e.g. "\tKd  1\t0 0" becomes "Kd 1 0
                // 0".
                line = line.Trim(new char[] { ' ', '\t' });
                line = Regex.Replace(line, @"\s+", " ");
                var lineSplit = line.Split(" ".ToCharArray());
                var keyword = KeywordMapper.ParseKeyword(line);
                switch (keyword)
                {
                    // Unknown words and every keyword type not handled below are skipped,
                    // including geometry keywords that belong in OBJ files.
                    default:
                    case KeywordType.UnrecognizedKeyword:
                        break;

                    case KeywordType.UnimplementedKeyword:
                        break;

                    case KeywordType.Comment: // comments can be ignored
                        break;

                    case KeywordType.Face:        // unexpected section
                        break;

                    case KeywordType.Group:       // unexpected section
                        break;

                    case KeywordType.MaterialLibrary: // unexpected section
                        break;

                    case KeywordType.ObjectName:       // unexpected object section 
                        break;

                    case KeywordType.SmoothingGroup: // Smoothing Groups section.
                        break;

                    case KeywordType.UseMaterial: // unexpected material section
                        break;

                    case KeywordType.GeometricVertex:  // unexpected section
                        break;

                    case KeywordType.VertexNormal:  // unexpected section
                        break;

                    case KeywordType.TextureVertex:  // unexpected section
                        break;

                    case KeywordType.NewMaterial:
                        {
                            // A repeated material name replaces the earlier entry.
                            var materialName = lineSplit[1].Trim();
                            lastMaterial = new Material_obj(materialName);
                            materialLibrary[materialName] = lastMaterial;
                        }
                        break;

                    case KeywordType.IlluminationMode:
                        lastMaterial.IlluminationMode = ci(lineSplit[1]);
                        break;

                    case KeywordType.Alpha_d:
                        lastMaterial.Alpha = cf(lineSplit[1]);
                        break;

                    case KeywordType.Alpha_tr:
                        // Tr stores transparency, the inverse of d, so Tr 0.25 gives Alpha 0.75.
                        lastMaterial.Alpha = 1.0f - cf(lineSplit[1]);
                        break;
                    case KeywordType.Ambient:
                        lastMaterial.Ambient = cc(lineSplit);
                        break;

                    case KeywordType.Diffuse:
                        lastMaterial.Diffuse = cc(lineSplit);
                        break;

                    case KeywordType.Specular:
                        lastMaterial.Specular = cc(lineSplit);
                        break;

                    case KeywordType.Emissive:
                        lastMaterial.Emissive = cc(lineSplit);
                        break;

                    case KeywordType.Shininess:
                        // Ns is scaled down by 1000, so Ns 250 gives Shininess 0.25.
                        lastMaterial.Shininess = (cf(lineSplit[1]) / 1000.0f);
                        break;
                    // These properties are recognised but not stored.
                    case KeywordType.Transparency:
                        break;
                    case KeywordType.RefractionIndex:
                        break;
                    case KeywordType.Sharpness:
                        break;

                    case KeywordType.AmbientTextureFilename:
                        // Only the first token after the keyword is kept, so any further tokens on
                        // a texture line are dropped.
                        lastMaterial.AmbientTextureFilename = lineSplit[1].Trim();
                        break;

                    case KeywordType.BumpTextureFilename:
                        lastMaterial.BumpTextureFilename = lineSplit[1].Trim();
                        break;

                    case KeywordType.DiffuseTextureFilename:
                        lastMaterial.DiffuseTextureFilename = lineSplit[1].Trim();
                        break;
                    case KeywordType.ReflectionTextureFilename:
                        lastMaterial.ReflectionTextureFilename = lineSplit[1].Trim();
                        break;

                    case KeywordType.SpecularTextureFilename:
                        lastMaterial.SpecularTextureFilename = lineSplit[1].Trim();
                        break;

                    case KeywordType.ShininessTextureFilename:
                        lastMaterial.ShininessTextureFilename = lineSplit[1].Trim();
                        break;
                }
            }
        }
        /// <summary>
        /// 根据材料名称数组，获取材料属性数组
        /// </summary>
        /// <param name="matnames"></param>
        /// <returns></returns>
        public Material_obj[] GetAllMaterials(string[] matnames)
        {
            // Results keep the order of matnames, and a name given twice yields the same instance
            // twice; a name missing from the library makes the indexer throw KeyNotFoundException.
            Material_obj[] mats = new Material_obj[matnames.Length];
            for(int i=0;i<mats.Length;i++)
            {
                mats[i] = materialLibrary[matnames[i]];
            }
            return mats;
        }
        /// <summary>
        /// 获取所有使用到的图像名称
        /// </summary>
        /// <returns></returns>
        public string[] GetAllImageNames()
        {
            List<string> listimage = new List<string>();
            // Six texture slots are gathered per material; the built-in default material sets none
            // of them.
            foreach (var m in materialLibrary.Values)
            {
                listimage.Add(m.AmbientTextureFilename);
                listimage.Add(m.BumpTextureFilename);
                listimage.Add(m.DiffuseTextureFilename);
                listimage.Add(m.ReflectionTextureFilename);
                listimage.Add(m.ShininessTextureFilename);
                listimage.Add(m.SpecularTextureFilename);
            }
            // Unset and empty names are dropped; a file name used by several materials stays in
            // the result once per use.
            listimage.RemoveAll((item) =>
            {
                return item == null || item == "";
            });
            var strs = listimage.ToArray();
            return strs;
        }

        
    }
    
}
