namespace ElraNix
{
    /// <summary>
    /// Which list the "my designs" screen shows (missing from the tree; written from its callers): the user's
    /// designs, the published ones or the bought ones. DisplayMyDesign is the zero value, the screen's first list.
    /// </summary>
    public enum DisplayListType
    {
        DisplayMyDesign,
        DisplayMyPublish,
        DisplayMyShop
    }
}
