namespace PelteVio.DrawBlue
{
    /// <summary>
    /// editor is the zero value, so a default ModeSum means editing rather than a draw or add tool.
    /// Values follow declaration order, so reordering changes any stored integers.
    /// </summary>
    public enum ModeSum
    {
        /// <summary>
        /// 编辑模式
        /// </summary>
        editor,


        /// <summary>
        /// 墙体绘制模式
        /// </summary>
        drawWall,


        /// <summary>
        /// 地板绘制模式
        /// </summary>
        drawRoom,


        /// <summary>
        /// 添加门
        /// </summary>
        addDoor,


        /// <summary>
        /// 添加窗
        /// </summary>
        addWindow,


        /// <summary>
        /// 添加柱子
        /// </summary>
        addPillars,


        /// <summary>
        /// 重算标尺
        /// </summary>
        reuler,

        /// <summary>
        /// 房间测量工具 独立态测量工具
        /// </summary>
        measurement,
    }
}
