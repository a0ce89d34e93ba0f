/*
 * NotSet is 0, so an unassigned field of this type reads as NotSet.
 */
namespace ElraNix
{
    public enum SettingState
    {
        NotSet,
        NotFound,
        Setted
    }
}
