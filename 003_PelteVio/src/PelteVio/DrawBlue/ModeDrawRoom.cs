namespace PelteVio.DrawBlue
{
    /// <summary>
    /// Mirrors ModeDrawWall member for member. no is the zero value, so the default is not drawing.
    /// </summary>
    public enum ModeDrawRoom
    {
        /// <summary>
        /// 没有绘图
        /// </summary>
        no,


        /// <summary>
        /// 开始绘图/外面墙体还没有进入编辑器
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
