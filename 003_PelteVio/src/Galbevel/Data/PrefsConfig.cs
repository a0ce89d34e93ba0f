namespace Galbevel.Data
{
    /// <summary>
    /// Keys for saved preferences; renaming a key makes values already stored under the old name
    /// unreachable.
    /// </summary>
    public class PrefsConfig
    {
        public const string CurrentNoticeVersion = "CurrentNoticeVersion";
        public const string ShowWelcomeUIVersion = "ShowWelcomeUIVersion";
        public const string AssetBundleSuffix = "assetBundle";

        public const string UseGuide_ViewUI= "UseGuide_ViewUI";
        public const string UseGuide_DesignUI= "UseGuide_DesignUI";
        public const string UseGuide_PaintUI = "UseGuide_PaintUI";
    }
}
