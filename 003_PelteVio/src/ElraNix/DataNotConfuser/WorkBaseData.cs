namespace ElraNix.DataNotConfuser
{
    /// <summary>One of the user's works (saved designs) as its card shows it (missing from the tree; written from
    /// its callers): id, name, area, the last change time (Unix seconds) and the cover image path.</summary>
    public class WorkBaseData : UIData
    {
        public string house_id;
        public string name;
        public string area;
        public string update_time;
        public string img_house;
    }
}
