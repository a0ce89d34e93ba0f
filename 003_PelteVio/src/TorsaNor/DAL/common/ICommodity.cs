/*
 * A commodity with a readable and writable Url string.
 */
namespace TorsaNor.DAL.common
{
    public interface ICommodity
    {
        string Url { get; set; }
    }
}
