/*
 * Four after-change kinds, matching DocumentChangingType position by position from 0 to 3.
 */
namespace EvteRex
{
    public enum DocumentChangedType
    {
        DocumentPropertyChanged,
        DocumentElementAdded,
        DocumentElementRemoved,
        ElementPropertyChanged,
    }
}
