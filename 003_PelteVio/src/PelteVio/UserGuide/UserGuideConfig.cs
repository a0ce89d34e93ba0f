/*
 * Three guide key strings, each UseGuide_ followed by ViewUI, DesignUI or PaintUI.
 */
namespace PelteVio.UserGuide
{
    public static class UserGuideConfig
    {
        public const string s_viewUI = "UseGuide_ViewUI";

        public const string s_designUI = "UseGuide_DesignUI";


        public const string s_paintUI = "UseGuide_PaintUI";
    }

}
