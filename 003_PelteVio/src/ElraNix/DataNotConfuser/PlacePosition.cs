/*
 * Placement surfaces Ground and Wall, plus All, valued 0 to 2.
 */
namespace ElraNix.DataNotConfuser
{
    public enum PlacePosition
    {
        Ground,
        Wall,
        All
    }
}
