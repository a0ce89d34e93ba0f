/*
 * Two 0.1 tolerances for 2D drawing, for same-point checks and Bezier.
 */
namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 2d绘图的通讯类
    /// </summary>
    public static class GalbevelDraw2DLogic
    {
        public const float s_fIsSamePoint = 0.1f;

        public const float s_fBezier=0.1f;

    }
}
