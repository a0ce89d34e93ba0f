namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of a house list request (missing from the tree; written from its callers): the code,
    /// and the page of houses in data.</summary>
    public class HouseListData : PreUIData
    {
        public HouseBaseData2 data;
    }
}
