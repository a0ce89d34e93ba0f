namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply to a panorama upload (missing from the tree; written from its callers): the new
    /// panorama's id (shared by QR code) and the path of its image.</summary>
    public class SavePanoramImageData : PreUIData
    {
        public SavedPanoramImage data;
    }

    public class SavedPanoramImage : UIData
    {
        public string id;
        public string panorama_img;
    }
}
