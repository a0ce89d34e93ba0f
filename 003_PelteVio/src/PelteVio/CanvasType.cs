namespace PelteVio
{
    public enum CanvasType
    {
        /// <summary>
        /// none is the zero value, so an unassigned CanvasType reads as none rather than a real
        /// canvas.
        /// </summary>
        none,
        /// <summary>
        /// 通用的UI 根节点挂在二维摄像机上
        /// </summary>
        normalUICanvas,

        /// <summary>
        /// tips的UI 根节点挂在二维摄像机上
        /// </summary>
        tipsUICanvas,

        /// <summary>
        /// UGUI的Canvas上面挂载了很多子物体，入口是canvas上的json节点
        /// </summary>
        UICanvas_JsonCanvas,
    }
}
