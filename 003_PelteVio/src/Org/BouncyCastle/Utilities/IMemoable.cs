/*
 * Copy takes a snapshot of state, and Reset restores state from an earlier copy.
 */
namespace Org.BouncyCastle.Utilities
{
    public interface IMemoable
    {
        IMemoable Copy();

        void Reset(IMemoable other);
    }
}
