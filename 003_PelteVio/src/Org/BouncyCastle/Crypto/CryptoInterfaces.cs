/*
 * Contracts for key pair generation, key agreement, DSA-style signing, and signers whose messages
 * can be recovered from the signature.
 */
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    public interface IAsymmetricCipherKeyPairGenerator
    {
        void Init(KeyGenerationParameters parameters);

        AsymmetricCipherKeyPair GenerateKeyPair();
    }

    public interface IBasicAgreement
    {
        void Init(ICipherParameters parameters);

        int GetFieldSize();

        /// <summary>
        /// Derives the shared value from this side's parameters and the peer's public key.
        /// </summary>
        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }

    public interface IDsa
    {
        string AlgorithmName { get; }

        /// <summary>
        /// forSigning picks signing or verifying, and the parameters must hold the matching key.
        /// </summary>
        void Init(bool forSigning, ICipherParameters parameters);

        /// <summary>
        /// Returns the signature as numbers that VerifySignature takes back as r and s.
        /// </summary>
        BigInteger[] GenerateSignature(byte[] message);

        bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
    }

    /// <summary>
    /// Extends ISigner for schemes where part or all of the message is carried in the signature.
    /// </summary>
    public interface ISignerWithRecovery : ISigner
    {
        bool HasFullMessage();

        byte[] GetRecoveredMessage();

        void UpdateWithRecoveredMessage(byte[] signature);
    }
}
