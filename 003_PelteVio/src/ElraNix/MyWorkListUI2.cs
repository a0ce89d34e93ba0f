using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The user's works (missing from the tree; written from its callers): a paged list (app1/design/design_list),
    /// loaded again each time it is shown; its cards mark themselves selected in it.
    /// </summary>
    public class MyWorkListUI2 : VirtualListUI2<HouseListData>
    {
        public static MyWorkListUI2 instance = null;

        public new void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetMyWorkListUrl();
        }
    }
}
