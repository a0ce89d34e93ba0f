namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 2d布局工具的配置文件
    /// </summary>
    public static class GalbevelDrawToolConfig
    {
        /// <summary>
        /// 二维中标尺线的宽度
        /// </summary>
        public const float s_fRulerWidth = 0.01f;

        /// <summary>
        /// 鼠标滚轮的敏感度(值越大，滚轮每滚动一个点击镜头距离缩小越多)
        /// </summary>
        public const float s_fRollerSensitivity = 2.0f;

        /// <summary>
        /// 摄像机默认大小
        /// </summary>
        public const float s_fCameraDefSize = 3f;

        /// <summary>
        /// 摄像机最小size
        /// </summary>
        public const float s_fCameraMinSize = 0.8f;

        /// <summary>
        /// 摄像机最大size
        /// </summary>
        public const float s_fCameraMaxSize = 12f;
    }
}
