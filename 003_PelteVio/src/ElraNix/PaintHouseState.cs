namespace ElraNix
{
    /// <summary>
    /// PaintNewHouse is the zero value, so a default state reads as a new house.
    /// </summary>
    public enum PaintHouseState
    {
        PaintNewHouse,
        ModifyOwnHouse,
        ModifyOthersHouse
    }
}
