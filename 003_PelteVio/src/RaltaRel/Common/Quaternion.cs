using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Rotation quaternion Real + ImagX i + ImagY j + ImagZ k.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Quaternion
    {
        [DataMember] public double Real;
        [DataMember] public double ImagX;
        [DataMember] public double ImagY;
        [DataMember] public double ImagZ;
    }
}
