namespace MelviVex._jsonData.Extension
{
    /// <summary>
    /// (missing from the tree; written from its callers) Helpers on the sample-house replies: ExIsCollect tells
    /// whether the signed-in user has the sample house among the favourites.
    /// </summary>
    public static class JsonSampleHouseExtension
    {
        public static bool ExIsCollect(this JsonSampleHouse house)
        {
            return house.If_Collect;
        }
    }
}
