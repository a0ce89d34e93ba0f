/*
 * Plain data records for image list entries: ImageData holds icon and full image URLs with cover,
 * VR and delete flags, and RightEffectImageData pairs a URL with an id.
 */
using UnityEngine;

namespace ElraNix.ImageList
{
    public class BaseImageData
    {
    }
    public class ImageData : BaseImageData
    {
        public string iconUrl;
        public string imageUrl;
        public bool isVR;
        public bool isCover;
        public bool CanBeDeleted;
        public string id;
    }

    public class RightEffectImageData : BaseImageData
    {
        public string url;
        public string id;

        public string toString()
        {
            return "Id: "+ id+" , url: "+url;
        }
    }
   
}
