/*
 * GCM field helpers: one multiplies by the hash key H, one raises X to powers.
 */
namespace Org.BouncyCastle.Crypto.Modes.Gcm
{
    public interface IGcmExponentiator
    {
        void Init(byte[] x);

        /// <summary>
        /// Writes the result into output, since it returns nothing.
        /// </summary>
        void ExponentiateX(long pow, byte[] output);
    }

    public interface IGcmMultiplier
    {
        void Init(byte[] H);

        /// <summary>
        /// Multiplies x by H in place, since it returns nothing.
        /// </summary>
        void MultiplyH(byte[] x);
    }
}
