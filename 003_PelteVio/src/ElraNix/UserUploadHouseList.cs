using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The houses the user uploaded (missing from the tree; written from its callers): a paged list
    /// (app1/Design/house_user_list), loaded again each time it is shown.
    /// </summary>
    public class UserUploadHouseList : VirtualListUI2<HouseListData>
    {
        public override string getLoadUrl()
        {
            return UrlManager.GetUserUploadHouseList();
        }
    }
}
