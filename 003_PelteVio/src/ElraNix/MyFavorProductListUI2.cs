using System.Collections;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// The favourite products tab of the favourites panel (missing from the tree; written from its callers): a
    /// paged list of the products the user collected (app1/furniture/my_collect). A card's star takes its product
    /// out of the favourites, and the page is loaded again.
    /// </summary>
    public class MyFavorProductListUI2 : VirtualListUI2<FavorProductListData>
    {
        public static MyFavorProductListUI2 instance = null;

        public new void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetFavorFurnitureListUrl();
        }

        /// <summary>Removes the product (type 2) from the favourites, then reloads the current page.</summary>
        public void RemoveSingleProductAndRefresh(string _goods_id)
        {
            StartCoroutine(RemoveSingleProductAndRefreshThread(_goods_id));
        }

        private IEnumerator RemoveSingleProductAndRefreshThread(string _goods_id)
        {
            yield return StartCoroutine(APIConnection.instance.changeFavorStateThread(2, _goods_id, false));
            loadData(currentPage);
        }
    }
}
