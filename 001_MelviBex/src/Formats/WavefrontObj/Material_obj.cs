using MelviBex.Common;
using System.Collections.Generic;
using System.Linq;

namespace MelviBex.Formats.WavefrontObj
{
    /// <summary>
    /// Obj对应的材料属性，对照mtl文件
    /// </summary>
    public class Material_obj
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name = null;
        /// <summary>
        /// 照明模式
        /// </summary>
        public int IlluminationMode;
        /// <summary>
        /// 透明度系数
        /// </summary>
        public double Alpha = 1.0f;
        /// <summary>
        /// 环境色
        /// </summary>
        public Color Ambient;
        /// <summary>
        /// 漫射颜色
        /// </summary>
        public Color Diffuse;
        /// <summary>
        /// 镜面颜色
        /// </summary>
        public Color Specular;
        /// <summary>
        /// 反光度
        /// </summary>
        public double Shininess;
        /// <summary>
        /// 发自颜色
        /// </summary>
        public Color Emissive;
        /// <summary>
        /// 环境色贴图
        /// </summary>
        public string AmbientTextureFilename = null;
        /// <summary>
        /// 漫射贴图
        /// </summary>
        public string DiffuseTextureFilename = null;
        /// <summary>
        /// 镜面贴图
        /// </summary>
        public string SpecularTextureFilename = null;
        /// <summary>
        /// 反光度贴图
        /// </summary>
        public string ShininessTextureFilename = null;
        /// <summary>
        /// 反射贴图
        /// </summary>
        public string ReflectionTextureFilename = null;
        /// <summary>
        /// 凹凸贴图
        /// </summary>
        public string BumpTextureFilename = null;
        /// <summary>
        /// 构造Mtl的默认材料
        /// </summary>
        /// <param name="name"></param>
        public Material_obj(string name = null)
        {
            // Only the name is set. Alpha starts at 1 (opaque) and every texture name starts at
            // null.
            Name = name;
        }
        /// <summary>
        /// 获取所有贴图名称
        /// </summary>
        /// <returns></returns>
        public string[] GetAllImageNames()
        {
            // The order is fixed: ambient, bump, diffuse, reflection, shininess, specular. Null
            // and empty names are dropped and duplicates are kept, so the result may be empty.
            List<string> listimage = new List<string>();
            listimage.Add(AmbientTextureFilename);
            listimage.Add(BumpTextureFilename);
            listimage.Add(DiffuseTextureFilename);
            listimage.Add(ReflectionTextureFilename);
            listimage.Add(ShininessTextureFilename);
            listimage.Add(SpecularTextureFilename);
            listimage.RemoveAll((item) =>
            {
                return item == null || item == "";
            });
            return listimage.ToArray();
        }
        /// <summary>
        /// 获取透明系数,如果Alpha = 1.0 表示不透明
        /// </summary>
        public double Kt
        {
            // Transparency is the complement of Alpha, e.g. Alpha 0.25 gives Kt 0.75. The default
            // Alpha of 1 gives 0.
            get { return 1.0f - Alpha; }
        }
    }
}
