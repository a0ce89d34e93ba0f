using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of the favourite-products list (missing from the tree; written from its callers): the
    /// code, and a page of products in data.</summary>
    public class FavorProductListData : PreUIData
    {
        public FavorProductPageData data;
    }

    /// <summary>One page of favourite products and the number of all of them.</summary>
    public class FavorProductPageData : UIData
    {
        public List<FavorProductBaseData> list;
        public string total_num;
    }
}
