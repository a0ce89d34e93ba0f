namespace TorsaNor.DAL.common
{
    /// <summary>
    /// Marks a local commodity as a fresco commodity (written from LocalCommodity_fresco, its only user).
    /// </summary>
    public interface ICommodity_fresco : ICommodity
    {
    }
}
