/*
 * Abstract base for the 3D solids such as Prism, Bucket and Sphere; holds no state.
 */
using System;

namespace RaltaRel.Geometry
{
    /// <summary>
    /// 几何体抽象父类
    /// </summary>
    [Serializable]
    public abstract class Geometry3d
    {
        protected Geometry3d() { }
    }
}
