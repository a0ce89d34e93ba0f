namespace PelteVio.DrawBlue
{
    /// <summary>
    /// no is the zero value, so a fresh field starts in the mode where adding is not possible.
    /// </summary>
    public enum ModeAddDoorWin
    {
        /// <summary>
        /// 无模式，此时不能添加
        /// </summary>
        no,

        /// <summary>
        /// 开始状态：当第一次选择添加门窗功能，正在拖拽物体到墙体上，并表示是否可以放置或吸附
        /// </summary>
        start,


        /// <summary>
        /// 普通拖拽状态 ，吸附起来了
        /// </summary>
        draping,


        /// <summary>
        /// 编辑模式 1，有无效区域 2,可以被选择
        /// </summary>
        editor,
    }
}
