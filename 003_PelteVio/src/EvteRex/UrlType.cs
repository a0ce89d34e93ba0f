using System;

namespace EvteRex
{
    /// <summary>
    /// Values follow declaration order: None 0, LocalUnityResources 1, LocalFile 2, NetworkFile 3.
    /// </summary>
    [Serializable]
    public enum UrlType
    {
        /// <summary>
        /// 如果自动分配，这里就直接是0
        /// </summary>
        None,

        /// <summary>
        /// 决定这是一个unity中文件
        /// </summary>
        LocalUnityResources,

        /// <summary>
        /// 本地文件(大数据类型，不能进网络传输程序)
        /// </summary>
        LocalFile,

        /// <summary>
        /// 决定这是一个基于HTTP或者HTTPS的网络链接
        /// </summary>
        NetworkFile
    }
}
