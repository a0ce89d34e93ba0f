/*
 * Icon and full image URLs for one product gallery entry.
 */
using UnityEngine;

namespace ElraNix.ImageList
{
    public class ProductListImageData : BaseImageData
    {
        public string iconUrl;
        public string imageUrl;
    }

}
