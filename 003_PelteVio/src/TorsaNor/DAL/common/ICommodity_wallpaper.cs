namespace TorsaNor.DAL.common
{
    /// <summary>
    /// Marks a local commodity as a wallpaper commodity (written from LocalCommodity_wallpaper, its only user).
    /// </summary>
    public interface ICommodity_wallpaper : ICommodity
    {
    }
}
