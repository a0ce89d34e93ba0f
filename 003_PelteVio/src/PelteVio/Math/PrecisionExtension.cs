/*
 * Rounds a float, or each component of a Vector2 or Vector3, to three decimals, with halves
 * rounded away from zero; for example 1.23449 becomes 1.234. The value is widened to double for
 * Math.Round and narrowed back, so the result is the nearest float.
 */
using System;

namespace PelteVio.Math
{
    public static class PrecisionExtension
    {
        public static float ExPrecision3(this float num)
        {
            return (float)System.Math.Round( num, 3,MidpointRounding.AwayFromZero);
        }

        public static UnityEngine.Vector2 ExPrecision3(this UnityEngine.Vector2 ver)
        {
            ver.x = ver.x.ExPrecision3();
            ver.y = ver.y.ExPrecision3();

            return ver;
        }

        public static UnityEngine.Vector3 ExPrecision3(this UnityEngine.Vector3 ver)
        {
            ver.x = ver.x.ExPrecision3();
            ver.y = ver.y.ExPrecision3();
            ver.z = ver.z.ExPrecision3();
            return ver;
        }
    }


}
