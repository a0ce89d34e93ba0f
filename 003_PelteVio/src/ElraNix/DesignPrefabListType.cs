/*
 * Three list choices, MyDesign, MyUpload and MyBuy, valued 0 to 2.
 */
namespace ElraNix
{
    public enum DesignPrefabListType
    {
        MyDesign,
        MyUpload,
        MyBuy
    }
}
