namespace ElraNix
{
    /// <summary>Constants of the house loading (missing from the tree; written from its callers): where a loaded house's data comes from.</summary>
    public static class ConstData
    {
        public enum cHouseDataSource
        {
            room_design
        }
    }
}
