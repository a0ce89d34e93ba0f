namespace TorsaNor.DAL.common
{
    /// <summary>
    /// Marks a local commodity as a skirtingline commodity (written from LocalCommodity_skirtingline, its only user).
    /// </summary>
    public interface ICommodity_skirtingline : ICommodity
    {
    }
}
