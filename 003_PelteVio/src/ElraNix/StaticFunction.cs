using System;
using UnityEngine;

namespace ElraNix
{
    /// <summary>The screens' shared helpers (missing from the tree; written from their callers).</summary>
    public static class StaticFunction
    {
        /// <summary>
        /// The server no longer knows the session (the account signed in elsewhere): ends the session and opens the
        /// login page again with the message, so that the user signs in again.
        /// </summary>
        public static void ReLogIn(string message)
        {
            Debug.LogWarning(message);
            LoginUI.userData = null;
            if (UIManager.instance != null && UIManager.instance.LogInPage != null)
            {
                UIManager.instance.LogInPage.SetActive(true);
                UIManager.instance.LogInPage.GetComponent<LoginUI>().ShowMessage(message);
            }
        }

        /// <summary>A saved (x, y, z) as a vector; a missing array is the zero vector.</summary>
        public static Vector3 convertArrayToVector3(double[] array)
        {
            if (array == null || array.Length < 3) return Vector3.zero;
            return new Vector3((float)array[0], (float)array[1], (float)array[2]);
        }

        /// <summary>A saved (x, y, z, w) as a rotation; a missing array is no rotation.</summary>
        public static Quaternion convertArrayToQuaternion(double[] array)
        {
            if (array == null || array.Length < 4) return Quaternion.identity;
            return new Quaternion((float)array[0], (float)array[1], (float)array[2], (float)array[3]);
        }

        public static double[] convertVector3toArray(Vector3 v)
        {
            return new double[] { v.x, v.y, v.z };
        }

        public static double[] convertQuaterniontoArray(Quaternion q)
        {
            return new double[] { q.x, q.y, q.z, q.w };
        }

        /// <summary>A placed object as a saved design keeps it: its name, world position and rotation, local scale.</summary>
        public static DataNotConfuser.ProductInstanceInfo convertGameObjectToProductInstanceInfo(GameObject _obj)
        {
            return new DataNotConfuser.ProductInstanceInfo
            {
                name = _obj.name,
                position = convertVector3toArray(_obj.transform.position),
                rotation = convertQuaterniontoArray(_obj.transform.rotation),
                scale = convertVector3toArray(_obj.transform.localScale)
            };
        }

        /// <summary>Whether this client runs as a 32- or 64-bit program (the server's update check offers the build
        /// of the same kind).</summary>
        public static int GetWinBit()
        {
            return IntPtr.Size * 8;
        }

        /// <summary>A time the server sends as Unix seconds, as local date and time ("yyyy-MM-dd HH:mm"); text
        /// that is no such number is given back as it is.</summary>
        public static string GetStringDayTime(string _unixSeconds)
        {
            long seconds;
            if (!long.TryParse(_unixSeconds, out seconds))
            {
                return _unixSeconds;
            }
            return DateTimeOffset.FromUnixTimeSeconds(seconds).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
        }
    }
}
