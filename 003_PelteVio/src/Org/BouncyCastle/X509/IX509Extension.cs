/*
 * Access to X.509 extensions: the sets of critical and non-critical OIDs, and raw values looked up
 * by OID.
 */
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Utilities.Collections;

namespace Org.BouncyCastle.X509
{
    public interface IX509Extension
    {
        ISet GetCriticalExtensionOids();

        ISet GetNonCriticalExtensionOids();

        [Obsolete("Use version taking a DerObjectIdentifier instead")]
        Asn1OctetString GetExtensionValue(string oid);

        /// <summary>
        /// Returns the extension's encoded value as an octet string.
        /// </summary>
        Asn1OctetString GetExtensionValue(DerObjectIdentifier oid);
    }
}
