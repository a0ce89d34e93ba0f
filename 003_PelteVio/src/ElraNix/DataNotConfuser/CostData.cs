namespace ElraNix.DataNotConfuser
{
    /// <summary>One row of the spending (balance) list as the server sends it (missing from the tree; written from its callers).</summary>
    public class CostData : UIData
    {
        public string con_id;
        public string money;
        public string type;
        public string desc;
        public string add_time;
    }
}
