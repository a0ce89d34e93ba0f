/*
 * Describes a circle in 3D space by its centre, the normal its plane is perpendicular to, and its
 * radius, each behind a plain get/set property. The constructor sets all three through those
 * properties.
 */
using System;
using RaltaRel.Common;

namespace RaltaRel.Geometry.Face
{
    /// <summary>
    /// 圆形对象
    /// </summary>
    [Serializable]
    public class Cirque3
    {
        /// <summary>
        /// 圆面的半径
        /// </summary>
        private double r;
        /// <summary>
        /// 面的中心点
        /// </summary>
        private Point3d origin;
        /// <summary>
        /// 面的法向量,面与该法向量垂直
        /// </summary>
        private Vector3d normal;

        /// <summary>
        /// 圆面创建函数
        /// </summary>
        public Cirque3(Vector3d normal,Point3d origin,double r,int subdivide = 32)
        {

            Origin = origin;
            Normal = normal;
            R = r;
        }

        /// <summary>
        /// Any value is accepted, including zero or negative radii; nothing here checks the normal
        /// either.
        /// </summary>
        public double R { get { return r; } set { r = value; } }

        public Point3d Origin { get { return origin; } set { origin = value; } }

        public Vector3d Normal { get { return normal; } set { normal = value; } }


    }
}
