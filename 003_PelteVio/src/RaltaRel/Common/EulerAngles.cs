using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Rotation as angles in degrees about x, y and z, as the engine's localEulerAngles.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct EulerAngles
    {
        [DataMember] public double x;
        [DataMember] public double y;
        [DataMember] public double z;

        public Vector3d toVector3d() { return new Vector3d(x, y, z); }
    }
}
