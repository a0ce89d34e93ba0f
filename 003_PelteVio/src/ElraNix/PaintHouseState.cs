namespace ElraNix
{
    /// <summary>
    /// PaintNewHouse is the zero value, so a default state reads as a new house.
    /// </summary>
    public enum PaintHouseState
    {
        PaintNewHouse,
        ModifyOwnHouse,
        ModifyOthersHouse,
        /// <summary>The state PaintUIStateManager's static state starts with (missing from the tree; written from
        /// its one caller, which only sets it).</summary>
        Store
    }
}
