/*
 * Encoder contract for a byte range or a string, with the output written to outStream.
 */
using System.IO;

namespace Org.BouncyCastle.Utilities.Encoders
{
    public interface IEncoder
    {
        int Encode(byte[] data, int off, int length, Stream outStream);

        int Decode(byte[] data, int off, int length, Stream outStream);

        int DecodeString(string data, Stream outStream);
    }
}
