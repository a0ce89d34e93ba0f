/*
 * Extension methods convert vectors between Unity's float-based Vector2/3/4 and MelviBex's
 * double-based Vector2d/3d/4d, one component at a time. Widening float to double is exact.
 * Converting back casts each double to float, which can round values or turn those beyond float
 * range into infinity.
 */
using UnityEngine;

using MelviBex.Common;
using MelviBex.Geometric;

namespace UnityEngine
{
    public static partial class Converter_Unity
    {
        public static Vector4d ToMelviBexVector4(this Vector4 v4)
        {
            Vector4d v4d = new Vector4d(v4.x, v4.y, v4.z, v4.w);

            return v4d;
        }
        public static Vector4 ToUnityVector4(this Vector4d v4)
        {
            Vector4 v4d = new Vector4((float)v4.X, (float)v4.Y, (float)v4.Z, (float)v4.W);

            return v4d;
        }
        public static Vector3d ToMelviBexVector3(this Vector3 v3)
        {
            Vector3d v3d = new Vector3d(v3.x, v3.y, v3.z);

            return v3d;
        }
        public static Vector3 ToUnityVector3(this Vector3d v3)
        {
            Vector3 v = new Vector3((float)v3.X, (float)v3.Y, (float)v3.Z);

            return v;
        }
        public static Vector2 ToUnityVector2(this Vector2d v2)
        {
            Vector2 v = new Vector2((float)v2.x, (float)v2.y);

            return v;
        }
        public static Vector2d ToMelviBexVector2(this Vector2 v2)
        {
            Vector2d v = new Vector2d(v2.x, v2.y);

            return v;
        }
    }
}
