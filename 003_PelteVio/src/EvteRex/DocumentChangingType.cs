/*
 * Before-change kinds, paired by value with DocumentChangedType, so 1 is adding there and added
 * here.
 */
namespace EvteRex
{
    public enum DocumentChangingType
    {
        DocumentPropertyChanging,
        DocumentElementAdding,
        DocumentElementRemoveing,
        ElementPropertyChanging,
    }
}
