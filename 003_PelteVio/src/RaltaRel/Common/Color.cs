/*
 * Plain RGBA value whose four public doubles are serialised both by [Serializable] and as data
 * members; the constructor defaults alpha to 1 and nothing clamps the components into 0 to 1.
 */
using System;
using System.Runtime.Serialization;

namespace RaltaRel.Common
{
    /// <summary>
    /// RGBA colour with components from 0 to 1.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct Color
    {
        [DataMember] public double r;
        [DataMember] public double g;
        [DataMember] public double b;
        [DataMember] public double a;

        public Color(double r, double g, double b, double a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }
}
