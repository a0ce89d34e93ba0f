namespace ElraNix
{
    /// <summary>
    /// The kind of item a card opens the details of (missing from the tree; written from its callers), as the
    /// details screens' loadDataById takes it: 2 a product, 6 one of the user's designs (the house details panel
    /// shows it as a design).
    /// </summary>
    public static class BriefInfoType
    {
        public const int Product = 2;
        public const int MyDesign = 6;
    }
}
