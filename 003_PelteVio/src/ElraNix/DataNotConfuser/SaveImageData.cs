namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply to an effect-image upload (missing from the tree; written from its callers): the new
    /// image's id and the path of its big image.</summary>
    public class SaveImageData : PreUIData
    {
        public SavedEffectImage data;
    }

    public class SavedEffectImage : UIData
    {
        public string id;
        public string effect_img_big;
    }
}
