using MelviBex.Common;

namespace MelviBex.Physics
{
    /// <summary>
    /// 射线投射相交
    /// </summary>
    public class Ray3castHit
    {
        /// <summary>
        /// 交点
        /// </summary>
        public Point3d hitPoint;
        /// <summary>
        /// 面法线
        /// </summary>
        public Vector3d normal;
    }
}
