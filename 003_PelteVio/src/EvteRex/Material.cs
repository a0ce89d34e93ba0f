/*
 * Serializable struct of three URL slots for diffuse, normal and bump maps.
 */
using System;

namespace EvteRex
{
    /// <summary>
    /// 资源路径
    /// </summary>
    [Serializable]
    public struct Material
    {
        public URL DiffuseMap;

        public URL NormalMap;

        public URL BumpMap;
    }
}
