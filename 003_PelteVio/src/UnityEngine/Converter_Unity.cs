/*
 * Extension methods converting between Unity's float vector and quaternion types and RaltaRel's
 * double types. tom3d widens Unity values into the double types, and tou3d narrows them back with
 * float casts, so digits beyond float precision are lost.
 */
using RaltaRel.Common;
using UnityEngine;

namespace UnityEngine
{
    public static partial class Converter_Unity
    {
        public static Vector4d tom3d(this Vector4 v4)
        {
            Vector4d temp = new Vector4d((double)v4.x, (double)v4.y, (double)v4.z, (double)v4.w);
            return temp;
        }

        public static Vector3d tom3d(this Vector3 v3)
        {
            Vector3d temp = new Vector3d(v3.x, v3.y, v3.z);
            return temp;
        }

        public static Vector2d tom3d(this Vector2 v2)
        {
            Vector2d temp = new Vector2d((float)v2.x, (float)v2.y);
            return temp;
        }

        public static Vector4 tou3d(this Vector4d v4)
        {
            Vector4 temp = new Vector4((float)v4.X, (float)v4.Y, (float)v4.Z, (float)v4.W);
            return temp;
        }

        public static Vector3 tou3d(this Vector3d v3)
        {
            Vector3 temp = new Vector3((float)v3.X, (float)v3.Y, (float)v3.Z);
            return temp;
        }

        public static Vector2 tou3d(this Vector2d v2)
        {
            Vector2 temp = new Vector2((float)v2.x, (float)v2.y);
            return temp;
        }

        public static Quaternion tou3d(this RaltaRel.Common.Quaternion quaternion)
        {
            // Unity's Quaternion constructor takes x, y, z, w, so the three imaginary parts become
            // x, y, z and the real part becomes w.
            return new Quaternion((float)quaternion.ImagX,(float)quaternion.ImagY,(float)quaternion.ImagZ,(float)quaternion.Real);
        }
    }
}
