using UnityEngine;

namespace ElraNix
{
    /// <summary>The pop-up with a picture's share QR code, loaded as the UI "ShareQRCodeUI" (missing from the tree;
    /// its callers only hold it).</summary>
    public class ShareQRCodeUI : MonoBehaviour
    {
    }
}
