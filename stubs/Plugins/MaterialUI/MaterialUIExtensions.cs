// Stand-in for MaterialUI's MaterialUIExtensions (the MaterialUI plugin). The callers only name the class (a using
// alias); none of its members is called, so it has none here.
namespace MaterialUI
{
    public static class MaterialUIExtensions
    {
    }
}
