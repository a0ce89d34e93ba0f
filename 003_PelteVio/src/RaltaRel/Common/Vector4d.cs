/*
 * Four-double value with only exact equality, hashing and text, and no arithmetic; nothing
 * normalises it, even when it holds a rotation.
 */
using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// Double-precision 4-component vector (for example a rotation stored as x, y, z, w).
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Vector4d : IEquatable<Vector4d>
    {
        [DataMember] public double x;
        [DataMember] public double y;
        [DataMember] public double z;
        [DataMember] public double w;

        public Vector4d(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }
        public double W { get { return w; } set { w = value; } }

        /// <summary>
        /// Exact componentwise test; if the value holds a quaternion, q and −q describe the same
        /// rotation yet compare unequal here.
        /// </summary>
        public static bool operator ==(Vector4d a, Vector4d b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
        public static bool operator !=(Vector4d a, Vector4d b) { return !(a == b); }

        public bool Equals(Vector4d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector4d && this == (Vector4d)obj; }
        /// <summary>
        /// Adding 0.0 turns -0.0 into +0.0, so the hash agrees with ==, which treats the two as
        /// equal.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x + 0.0, y + 0.0, z + 0.0, w + 0.0); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ", " + w + ")"; }
    }
}
