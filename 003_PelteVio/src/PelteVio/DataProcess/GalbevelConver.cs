/*
 * Turns numeric arrays from parsed data into Unity Vector2, Vector3 and Quaternion values. Each
 * method checks the exact length, and on a mismatch it logs through Debuger and returns a zero
 * value instead of throwing. A null array is not checked and fails on .Length. The float and
 * double overloads cast straight to float, while the generic ones unbox through object.
 */
using UnityEngine;

namespace PelteVio.DataProcess
{
    public static class GalbevelConver
    {
        public static Vector2 ConverArrayToVerctor2<T>(T[] array)
        {
            if (array.Length != 2)
            {
                Debuger.LogError("参数错误：GetVector2WithAtrray");
                return Vector2.zero;
            }

            // Unboxing with (float)(object) works only when T is float. For T = double or int it
            // throws InvalidCastException at runtime, so double data must use the double
            // overloads.
            return new Vector2((float)(object)array[0], (float)(object)array[1]);
        }

        public static Vector3 ConvertArrayToVector3<T>(T[] array)
        {
            if (array.Length != 3)
            {
                Debuger.LogError("参数错误：GetVector2WithAtrray");
                return Vector3.zero;
            }

            return new Vector3((float)(object)array[0], (float)(object)array[1], (float)(object)array[2]);
        }

        public static Vector2 ConvertArrayToVector2(float[] array)
        {
            if (array.Length != 2)
            {
                Debuger.LogError("参数错误：GetVector2WithAtrray");
                return Vector2.zero;
            }

            return new Vector2(array[0], array[1]);
        }

        public static Vector2 ConvertArrayToVector2(double[] array)
        {
            if (array.Length != 2)
            {
                Debuger.LogError("参数错误：GetVector2WithAtrray");
                return Vector2.zero;
            }

            // Narrowing double to float keeps about seven significant digits, so 1.23456789
            // becomes about 1.234568.
            return new Vector2((float)array[0], (float)array[1]);
        }

        public static Vector3 ConvertArrayToVector3(float[] array)
        {
            if (array.Length != 3)
            {
                Debuger.LogError("参数错误：GetVector2WithAtrray");
                return Vector3.zero;
            }

            return new Vector3(array[0], array[1], array[2]);
        }

        public static Vector3 ConvertArrayToVector3(double[] array)
        {
            if (array.Length != 3)
            {
                Debuger.LogError("参数错误：GetVector3WithAtrray");
                return Vector3.zero;
            }

            return new Vector3((float)array[0], (float)array[1], (float)array[2]);
        }


        public static Quaternion ConvertArrayToQuaternion(double[] _arr)
        {
            if (_arr.Length != 4)
            {
                Debuger.LogError("参数错误：ConvertArrayToQuaternion");
                // This fallback has w = 0, so it differs from Quaternion.identity, which is (0, 0,
                // 0, 1).
                return new Quaternion(0, 0, 0, 0);
            }
            // Array order is x, y, z, w.
            return new Quaternion((float)_arr[0], (float)_arr[1], (float)_arr[2], (float)_arr[3]);
        }
    }
}
