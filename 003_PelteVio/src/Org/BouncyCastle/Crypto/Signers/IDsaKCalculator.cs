/*
 * Supplies the per-signature k value for DSA-style signing, drawn at random or derived from the
 * key and message.
 */
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Signers
{
    public interface IDsaKCalculator
    {
        bool IsDeterministic { get; }

        void Init(BigInteger n, SecureRandom random);

        /// <summary>
        /// Deterministic form: k comes from the private value d and the message, without a random
        /// source.
        /// </summary>
        void Init(BigInteger n, BigInteger d, byte[] message);

        BigInteger NextK();
    }
}
