namespace PelteVio.DrawBlue
{
    /// <summary>
    /// No is pinned to 0, so the default is no snapping. Later members count up from 1 in
    /// declaration order, so reordering changes any stored numbers.
    /// </summary>
    public enum MagMode
    {
        /// <summary>
        /// 不吸附
        /// </summary>
        No = 0,

        /// <summary>
        /// 点吸点
        /// </summary>
        P2P,

        /// <summary>
        /// 点吸线x轴
        /// </summary>
        P2LX,

        /// <summary>
        /// 点吸线y轴
        /// </summary>
        P2LY,

        /// <summary>
        /// 点吸线xy轴的交叉点
        /// </summary>
        P2L,

        /// <summary>
        /// 线吸点
        /// </summary>
        L2P,

        /// <summary>
        /// 线吸线(备用,少见)
        /// </summary>
        L2L,


        /// <summary>
        /// 点吸轴的任意区间
        /// </summary>
        P2XY,

        /// <summary>
        /// 点吸轴的X轴任意区间
        /// </summary>
        P2X,

        /// <summary>
        /// 点吸轴的Y轴任意区间
        /// </summary>
        P2Y
    }
}
