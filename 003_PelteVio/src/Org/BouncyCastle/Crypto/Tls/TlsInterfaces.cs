/*
 * TLS contracts for certificate checks, client credentials, key agreement, decryption and signing
 * credentials, cipher and compression creation, and session state. The credential kinds all derive
 * from TlsCredentials, which exposes the Certificate.
 */
using System;
using System.IO;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;

namespace Org.BouncyCastle.Crypto.Tls
{
    public interface ICertificateVerifyer
    {
        /// <summary>
        /// Returns whether the certificate chain presented for targetUri is accepted.
        /// </summary>
        bool IsValid(Uri targetUri, X509CertificateStructure[] certs);
    }

    public interface IClientCredentialsProvider
    {
        TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
    }

    public interface TlsAgreementCredentials : TlsCredentials
    {
        /// <summary>
        /// Computes the shared secret from the peer's public key.
        /// </summary>
        byte[] GenerateAgreement(AsymmetricKeyParameter peerPublicKey);
    }

    public interface TlsAuthentication
    {
        void NotifyServerCertificate(Certificate serverCertificate);

        TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
    }

    public interface TlsCipherFactory
    {
        /// <summary>
        /// Builds a cipher for the given context from numeric encryption and MAC algorithm codes.
        /// </summary>
        TlsCipher CreateCipher(TlsContext context, int encryptionAlgorithm, int macAlgorithm);
    }

    public interface TlsCompression
    {
        /// <summary>
        /// Both methods take a stream and return a wrapping stream.
        /// </summary>
        Stream Compress(Stream output);

        Stream Decompress(Stream output);
    }

    public interface TlsCredentials
    {
        Certificate Certificate { get; }
    }

    public interface TlsEncryptionCredentials : TlsCredentials
    {
        /// <summary>
        /// Recovers the pre-master secret that was encrypted to this credential's key.
        /// </summary>
        byte[] DecryptPreMasterSecret(byte[] encryptedPreMasterSecret);
    }

    public interface TlsSession
    {
        SessionParameters ExportSessionParameters();

        byte[] SessionID { get; }

        void Invalidate();

        bool IsResumable { get; }
    }

    public interface TlsSignerCredentials : TlsCredentials
    {
        /// <summary>
        /// Signs an already computed hash rather than raw data.
        /// </summary>
        byte[] GenerateCertificateSignature(byte[] hash);

        SignatureAndHashAlgorithm SignatureAndHashAlgorithm { get; }
    }
}
