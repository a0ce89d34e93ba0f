namespace TorsaNor.DAL.common
{
    /// <summary>
    /// Marks a local commodity as a floor commodity (written from LocalCommodity_floor, its only user).
    /// </summary>
    public interface ICommodity_floor : ICommodity
    {
    }
}
