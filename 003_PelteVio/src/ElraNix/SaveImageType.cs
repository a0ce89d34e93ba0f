/*
 * Image save kinds; default value 0 is Free, and NotSet is 2.
 */
namespace ElraNix
{
    public enum SaveImageType
    {
        Free,
        Pay,
        NotSet
    }
}
