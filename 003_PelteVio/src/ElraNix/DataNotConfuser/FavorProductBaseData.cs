namespace ElraNix.DataNotConfuser
{
    /// <summary>One product among the user's favourites (missing from the tree; written from its callers): its
    /// id, name, size text and thumbnail path on the mall.</summary>
    public class FavorProductBaseData : UIData
    {
        public string goods_id;
        public string goods_name;
        public string specifications;
        public string goods_thumb;
    }
}
