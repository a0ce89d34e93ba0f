using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The favourite houses tab of the favourites panel (missing from the tree; written from its callers): a
    /// paged list of the user's collection (App1/collection/collect_list, type 1) whose cards mark themselves selected in
    /// it. It keeps what it loaded when shown again; the panel's tab reloads it.
    /// </summary>
    public class MyFavorHouseListUI2 : VirtualListUI2<HouseListData>
    {
        public static MyFavorHouseListUI2 instance = null;

        public new void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetFavorListUrl();
        }

        /// <summary>Asks for the favourites of this tab's type (1, as the houses' cards mark them).</summary>
        public override void AddPostData(BestHTTP.HTTPRequest _request)
        {
            _request.AddField("type", "1");
        }
    }
}
