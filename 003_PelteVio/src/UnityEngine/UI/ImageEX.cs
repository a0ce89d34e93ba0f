namespace UnityEngine.UI
{
    /// <summary>
    /// (missing from the tree; written from its callers) AsyLoad(url): downloads the picture at url in the
    /// background and shows it in the Image when it arrives, through the ImageLoader on the Image's object.
    /// </summary>
    public static class ImageEX
    {
        public static void AsyLoad(this Image image, string url)
        {
            image.gameObject.GetOrAddComponent<ImageLoader>().loadImage(url);
        }
    }
}
