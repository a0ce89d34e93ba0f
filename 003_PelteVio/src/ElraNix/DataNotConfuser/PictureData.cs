namespace ElraNix.DataNotConfuser
{
    /// <summary>A picture placed in the scene, as a kind of placed item beside houses and products (missing from
    /// the tree; written from its callers, which only tell it apart: a saved design marks its objects datatype 2).</summary>
    public class PictureData : UIData
    {
    }
}
