using UnityEngine;

namespace ElraNix
{
    /// <summary>The pop-up with a picture's share QR code, loaded as the UI "ShareQRCodeUI" (missing from the tree;
    /// written from its callers): SetData(type, id) shows the QR code the server makes for that item (a QRCodeType
    /// name: house, panorama or effect) in the pop-up's picture.</summary>
    public class ShareQRCodeUI : MonoBehaviour
    {
        public string type;
        public string id;

        public void SetData(string _type, string _id)
        {
            type = _type;
            id = _id;
            ImageLoader loader = GetComponentInChildren<ImageLoader>(true);
            if (loader != null)
            {
                loader.loadImage(UrlManager.GetQRCodeUrl(_id, _type));
            }
        }
    }
}
