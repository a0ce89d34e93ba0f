namespace ElraNix
{
    /// <summary>
    /// What the app keeps while it runs (missing from the tree; written from its callers): the last floor-plan
    /// search's city, its area id and keyword.
    /// </summary>
    public static class AppRunData
    {
        public static string SearchCity = string.Empty;
        public static string SearchCityId = string.Empty;
        public static string SearchKeyword = string.Empty;
    }
}
