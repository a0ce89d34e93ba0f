namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 编辑窗户的模式（isoperational）  
    /// 在选择一个窗户之后
    /// </summary>
    public enum ModeEditorWinDoor
    {
        /// <summary>
        /// 常规编辑状态
        /// </summary>
        general,

        /// <summary>
        /// 可以选择
        /// </summary>
        select,

        /// <summary>
        /// 无法更新
        /// </summary>
        error,
    }
}
