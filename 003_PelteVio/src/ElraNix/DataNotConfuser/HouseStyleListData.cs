using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of the house-style list (missing from the tree; written from its callers): the styles a design can be given.</summary>
    public class HouseStyleListData : PreUIData
    {
        public List<HouseStyleData> data;
    }

    public class HouseStyleData
    {
        public string style_id;
        public string style_name;
    }
}
