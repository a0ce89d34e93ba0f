using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The designs the user bought (missing from the tree; written from its callers): a paged list
    /// (app1/design/design_buyts), loaded again each time it is shown.
    /// </summary>
    public class MyShopHouseListUI2 : VirtualListUI2<HouseListData>
    {
        public override string getLoadUrl()
        {
            return UrlManager.GetDesignBuyListUrl();
        }
    }
}
