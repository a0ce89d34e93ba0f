using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>One page of a house list (missing from the tree; written from its callers): the houses of the
    /// page and the number of all matches, sent as count or total_num.</summary>
    public class HouseBaseData2 : UIData
    {
        public List<HouseBaseData> list;
        public string count;
        public string total_num;
    }
}
