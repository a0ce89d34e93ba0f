using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The product details screen (missing from the tree; written from its callers): a click on one of the
    /// product's pictures shows it large in displayImage, loaded by the picture's ImageLoader.
    /// </summary>
    public class ProductDetailsUI : MonoBehaviour
    {
        public static ProductDetailsUI instance;

        public Image displayImage;

        void Awake()
        {
            instance = this;
        }

        public void setDisplayImage(string url)
        {
            ImageLoader imageLoader = displayImage.gameObject.GetComponent<ImageLoader>();
            if (imageLoader != null)
            {
                imageLoader.loadImage(url);
            }
        }
    }
}
