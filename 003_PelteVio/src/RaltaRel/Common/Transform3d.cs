using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Local position, rotation and scale of an element. A value type: read it, change it, and
    /// assign it back.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Transform3d
    {
        [DataMember] public Vector3d localPosition;
        [DataMember] public EulerAngles localEulerAngles;
        [DataMember] public Vector3d localScale;
    }
}
