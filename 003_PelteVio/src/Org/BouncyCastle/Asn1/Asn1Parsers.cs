/*
 * Streaming ASN.1 parser interfaces; each one is IAsn1Convertible, so ToAsn1Object can turn any
 * parser into a full Asn1Object when the whole structure is wanted.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public interface Asn1OctetStringParser : IAsn1Convertible
    {
        /// <summary>
        /// Gives the octet string's content as a stream instead of a byte array.
        /// </summary>
        Stream GetOctetStream();
    }

    public interface Asn1SequenceParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface Asn1SetParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface Asn1TaggedObjectParser : IAsn1Convertible
    {
        int TagNo { get; }

        /// <summary>
        /// Gets a parser for the tagged content, read as explicit or implicit tagging under the
        /// given tag.
        /// </summary>
        IAsn1Convertible GetObjectParser(int tag, bool isExplicit);
    }

    public interface IAsn1ApplicationSpecificParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface IAsn1Convertible
    {
        Asn1Object ToAsn1Object();
    }

    public interface IAsn1String
    {
        string GetString();
    }
}
