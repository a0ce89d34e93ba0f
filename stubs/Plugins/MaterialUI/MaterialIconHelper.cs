// Stand-in for MaterialUI's icon helpers (the MaterialUI plugin): MaterialIconEnum names the Material Design icons
// (only those the callers use), MaterialIconHelper.GetIcon gives the image data a dialog shows for one. Nothing is
// drawn: the image data only tells which icon it is.
namespace MaterialUI
{
    public enum MaterialIconEnum
    {
        HOURGLASS_EMPTY
    }

    /// <summary>What an icon-bearing component shows: here, which Material icon.</summary>
    public class ImageData
    {
        internal ImageData(MaterialIconEnum icon) { this.icon = icon; }
        internal readonly MaterialIconEnum icon;
    }

    public static class MaterialIconHelper
    {
        public static ImageData GetIcon(MaterialIconEnum iconEnum)
        {
            return new ImageData(iconEnum);
        }
    }
}
