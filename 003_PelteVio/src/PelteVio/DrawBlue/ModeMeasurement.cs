namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 独立态房间测量工具
    /// </summary>
    public enum ModeMeasurement
    {
        /// <summary>
        /// 没有绘图
        /// </summary>
        no,


        /// <summary>
        /// 开始绘图
        /// </summary>
        drawstart,


        /// <summary>
        /// 根绘图模式中，用来画鼠标画线
        /// </summary>
        drawing,


        /// <summary>
        /// 绘图完成，2dUi被处理相应为完成后的状态
        /// </summary>
        drawend,

    }
}
