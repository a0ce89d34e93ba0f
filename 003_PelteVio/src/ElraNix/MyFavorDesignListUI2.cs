using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The favourite designs tab of the favourites panel (missing from the tree; written from its callers): a
    /// paged list of the user's collection (App1/collection/collect_list, type 3) whose cards mark themselves selected in
    /// it. It keeps what it loaded when shown again; the panel's tab reloads it.
    /// </summary>
    public class MyFavorDesignListUI2 : VirtualListUI2<HouseListData>
    {
        public static MyFavorDesignListUI2 instance = null;

        public new void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetFavorListUrl();
        }

        /// <summary>Asks for the favourites of this tab's type (3, as the designs' cards mark them).</summary>
        public override void AddPostData(BestHTTP.HTTPRequest _request)
        {
            _request.AddField("type", "3");
        }
    }
}
