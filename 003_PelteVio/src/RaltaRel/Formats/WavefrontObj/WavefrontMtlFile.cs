/*
 * Reads a material library from a stream into a name-keyed dictionary that always starts with a
 * white, fully opaque material called "default". ParseMtlFile joins backslash-continued lines,
 * collapses whitespace, classifies each line through KeywordMapper and writes recognised
 * attributes into the material opened by the most recent new-material line. Keywords that belong
 * to geometry files fall through as no-ops, so the same keyword set can serve both parsers.
 * GetAllMaterials and GetAllImageNames only read materialLibrary, so they reflect whatever the
 * last ParseMtlFile call left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using RaltaRel.Geometry;
using RaltaRel.Geometry.Body;
using UnityEngine;
using RaltaRel.Common;

namespace RaltaRel.Formats.WavefrontObj
{
    public class WavefrontMtlFile
    {
        /// <summary>
        /// Its name matches the "default" material name the obj parser assigns to faces before any
        /// usemtl line, so those faces still find a material here.
        /// </summary>
        public Material_obj defaultMaterial = new Material_obj() { Name = "default", Alpha = 1d, Diffuse = new RaltaRel.Common.Color(1, 1, 1, 1) };
        /// <summary>
        /// Maps material name to material; it is cleared and reseeded with defaultMaterial at the
        /// start of every parse.
        /// </summary>
        public Dictionary<string, Material_obj> materialLibrary = new Dictionary<string, Material_obj>();

        /// <summary>
        /// Appends physical lines to one string while the text so far ends with a backslash, and
        /// returns the joined text once it does not. It returns null when the stream ends during a
        /// continuation.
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
            // Reached only when the stream is already exhausted, including a final line that still
            // ends with a backslash.
            return null;
        }

        /// <summary>
        /// Parses through single precision, so values carry float rounding even though a double is
        /// returned. Conversion uses the invariant culture's number format.
        /// </summary>
        private double cf(string v) { return System.Convert.ToSingle(v.Trim(), System.Globalization.CultureInfo.InvariantCulture); }
        /// <summary>
        /// Uses the current culture, unlike cf, which is pinned to the invariant culture.
        /// </summary>
        private int ci(string v) { return System.Convert.ToInt32(v.Trim()); }

        /// <summary>
        /// Needs at least four tokens (keyword plus three channels); alpha is fixed at 1 whatever
        /// the line holds.
        /// </summary>
        private RaltaRel.Common.Color cc(string[] p) { return new RaltaRel.Common.Color(cf(p[1]), cf(p[2]), cf(p[3]), 1); }

        public void ParseMtlFile(Stream inputstream)
        {
            // Use a StreamReader to read the contents of the file
            System.IO.StreamReader streamReader = new System.IO.StreamReader(inputstream);

            // Clear the material library
            materialLibrary.Clear();
            // Added first, so a file that itself declares a material named "default" replaces it.
            materialLibrary.Add(defaultMaterial.Name, defaultMaterial);

            // Stays null until the first new-material line; every attribute line after that
            // updates this one material until the next one opens.
            Material_obj currentMat = null;
            // Read the file's contents into our lists
            while (!streamReader.EndOfStream)
            {
                string line = ReadLine(streamReader);
                // Trimming first keeps the keyword at p[0] instead of an empty token.
                line = line.Trim(new char[] { ' ', '\t' });
                // With every whitespace run reduced to one space, splitting on space gives the
                // keyword at p[0] and the values from p[1] on.
                line = Regex.Replace(line, @"\s+", " ");

                string[] p = line.Split(" ".ToCharArray());

                // The keyword is classified from the whole line, while the values come from the
                // split tokens.
                switch (KeywordMapper.ParseKeyword(line))
                {
                    case KeywordType.UnrecognizedKeyword: break;

                    case KeywordType.UnimplementedKeyword: break;
                    case KeywordType.Comment: break;
                    case KeywordType.Face: break;
                    case KeywordType.Group: break;
                    case KeywordType.MaterialLibrary: break;
                    case KeywordType.ObjectName: break;
                    case KeywordType.SmoothingGroup: break;
                    case KeywordType.UseMaterial: break;
                    case KeywordType.GeometricVertex: break;
                    case KeywordType.VertexNormal: break;
                    case KeywordType.TextureVertex: break;
                    case KeywordType.RefractionIndex: break;
                    case KeywordType.Sharpness: break;

                    case KeywordType.NewMaterial:
                        string matname = p[1].Trim();
                        currentMat = new Material_obj(matname);
                        // A repeated material name replaces the earlier material.
                        materialLibrary[matname] = currentMat;
                        break;
                    case KeywordType.IlluminationMode:
                        currentMat.IlluminationMode = ci(p[1]);
                        break;
                    // "d" is opacity taken as is, for example "d 0.8" gives Alpha 0.8.
                    case KeywordType.Alpha_d:
                        currentMat.Alpha = cf(p[1]); break;
                    // "Tr" is transparency, so it is inverted: "Tr 0.25" gives Alpha 0.75.
                    // Whichever of d or Tr comes later wins.
                    case KeywordType.Alpha_tr:
                        currentMat.Alpha = 1 - cf(p[1]); break;
                    case KeywordType.Ambient:
                        currentMat.Ambient = cc(p); break;
                    case KeywordType.Diffuse:
                        currentMat.Diffuse = cc(p); break;
                    case KeywordType.Specular:
                        currentMat.Specular = cc(p); break;
                    case KeywordType.Emissive:
                        currentMat.Emissive = cc(p); break;
                    // Scaled down by 1000, so "Ns 500" stores 0.5.
                    case KeywordType.Shininess:
                        currentMat.Shininess = cf(p[1]) / 1000; break;
                    case KeywordType.Transparency: break;
                    // Only the first token after the keyword is kept, so for these six texture
                    // lines a name split by spaces keeps just its first word.
                    case KeywordType.AmbientTextureFilename:
                        currentMat.AmbientTextureFilename = p[1].Trim(); break;
                    case KeywordType.BumpTextureFilename:
                        currentMat.BumpTextureFilename = p[1].Trim(); break;
                    case KeywordType.DiffuseTextureFilename:
                        currentMat.DiffuseTextureFilename = p[1].Trim(); break;
                    case KeywordType.ReflectionTextureFilename:
                        currentMat.ReflectionTextureFilename = p[1].Trim(); break;
                    case KeywordType.SpecularTextureFilename:
                        currentMat.SpecularTextureFilename = p[1].Trim(); break;
                    case KeywordType.ShininessTextureFilename:
                        currentMat.ShininessTextureFilename = p[1].Trim(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Matches unset texture slots so they can be removed from the image name list.
        /// </summary>
        static Predicate<string> isEmptyName = (item) => { return item == null || item == string.Empty; };

        /// <summary>
        /// Returns materials in the same order as the names given; a name not in the library makes
        /// the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public Material_obj[] GetAllMaterials(string[] matnames)
        {
            Material_obj[] mats = new Material_obj[matnames.Length];

            for (int i = 0; i < mats.Length; i++)
            {
                mats[i] = materialLibrary[matnames[i]];
            }

            return mats;
        }

        /// <summary>
        /// Gathers six texture slots per material, in material order, then drops null or empty
        /// ones. Names shared by several materials appear once per use, as nothing removes repeats.
        /// </summary>
        public string[] GetAllImageNames()
        {
            // The capacity is six slots per material.
            List<string> names = new List<string>(materialLibrary.Count * 6);

            foreach (Material_obj o in materialLibrary.Values)
            {
                names.Add(o.AmbientTextureFilename);
                names.Add(o.BumpTextureFilename);
                names.Add(o.DiffuseTextureFilename);
                names.Add(o.ReflectionTextureFilename);
                names.Add(o.ShininessTextureFilename);
                names.Add(o.SpecularTextureFilename);
            }

            names.RemoveAll(isEmptyName);

            return names.ToArray();
        }
    }
}
