namespace TorlaDex
{
    /// <summary>
    /// (missing from the tree; written from its callers) What was done to an item's data, as an item event reports
    /// it (GalbevelUIItemEventArgs): Update, the data was changed.
    /// </summary>
    public enum GalbevelUIActionType
    {
        Update,
    }
}
