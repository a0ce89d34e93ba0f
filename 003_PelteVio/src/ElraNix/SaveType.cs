/*
 * Four save actions numbered 0 to 3, with Complete last.
 */
namespace ElraNix
{
    public enum SaveType
    {
        OverwriteSaveHouseDesign,
        SavaAsNewHouseDesign,
        SaveWorkDesign,
        Complete
    }
}
