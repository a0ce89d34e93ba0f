using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The user's sample rooms, "my designs" (missing from the tree; written from its callers): a paged list
    /// (app1/virtual/person_virtual), loaded again each time it is shown; its cards mark themselves selected in it.
    /// </summary>
    public class MyDesignListUI2 : VirtualListUI2<HouseListData>
    {
        public static MyDesignListUI2 instance = null;

        public new void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetMyDesignListURL();
        }
    }
}
