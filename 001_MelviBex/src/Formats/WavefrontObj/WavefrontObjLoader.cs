/*
 * Loads an OBJ file from a path and, when the OBJ names a material library, the MTL file it refers
 * to. The MTL path is resolved against the OBJ file's directory. When no library is named, mtlfile
 * and mtl_filepath stay null.
 */
using System.Linq;
using System.IO;

namespace MelviBex.Formats.WavefrontObj
{
    /// <summary>
    /// Wavefont文件载入,指定obj文件名就自动载入了所有mtl文件
    /// </summary>
    public class WavefrontObjLoader
    {
        /// <summary>
        /// mtl格式文件属性
        /// </summary>
        public WavefrontMtlFile mtlfile = null;
        /// <summary>
        /// Obj格式文件属性
        /// </summary>
        public WavefrontObjFile objfile = null;
        /// <summary>
        /// obj文件全名
        /// </summary>
        public string obj_filepath = null;
        /// <summary>
        /// Mtl文件全名
        /// </summary>
        public string mtl_filepath = null;
        public string base_path = null;
        /// <summary>
        /// 构造函数，给出obj文件名
        /// </summary>
        /// <param name="objfilepath">obj文件的带路径的全文件名</param>
        public WavefrontObjLoader(string objfilepath)
        {
            obj_filepath = objfilepath;
            // The directory of the OBJ path is the base for the relative mtllib name.
            base_path = Path.GetDirectoryName(objfilepath);
            //  Load the model from .obj file
            FileStream fs = new FileStream(objfilepath, FileMode.Open);
            objfile = new WavefrontObjFile();
            objfile.Parse(fs);
            fs.Close();
            if (objfile.mtllib != null)
            {
                mtl_filepath = Path.Combine(base_path, objfile.mtllib);
                // Opening throws if no file exists at the combined path.
                fs = new FileStream(mtl_filepath, FileMode.Open);
                mtlfile = new WavefrontMtlFile();
                mtlfile.ParseMtlFile(fs);
                fs.Close();
            }
            
        }
    }
}
