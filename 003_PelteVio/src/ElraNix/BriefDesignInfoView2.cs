using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// A house or design card of the favourites panel's shared grid (missing from the tree; written from its
    /// callers): it keeps the house its list gave it; RemoveHouseBaseData lets go of it when the grid is hidden
    /// for the products tab.
    /// </summary>
    public class BriefDesignInfoView2 : UIInterface
    {
        public HouseBaseData basedata;

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = _data as HouseBaseData;
                gameObject.SetActive(true);
            }
        }

        public void RemoveHouseBaseData()
        {
            basedata = null;
        }
    }
}
