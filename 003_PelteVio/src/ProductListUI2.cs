using ElraNix;
using ElraNix.DataNotConfuser;

/// <summary>
/// (missing from the tree; written from its callers) The mall's product list: pages of the furniture list
/// (searched by name through SetSearchName), with the paging, search and item views of VirtualListUI2; the
/// products come in the product-list reply that VirtualListUI2 shows (FavorProductListData).
/// </summary>
public class ProductListUI2 : VirtualListUI2<FavorProductListData>
{
    static public ProductListUI2 instance = null;

    public new void Awake()
    {
        base.Awake();
        instance = this;
    }

    public override string getLoadUrl()
    {
        return UrlManager.GetFurnitureListUrl();
    }
}
