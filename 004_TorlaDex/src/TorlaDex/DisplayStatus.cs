namespace TorlaDex
{
    /// <summary>
    /// How a view shows: Show (visible, takes clicks), Hide (active but transparent and click-through), Vanish
    /// (inactive). The first is the default of a new view.
    /// </summary>
    public enum DisplayStatus
    {
        Show,
        Hide,
        Vanish
    }
}
