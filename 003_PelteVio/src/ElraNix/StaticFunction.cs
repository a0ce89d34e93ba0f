using UnityEngine;

namespace ElraNix
{
    /// <summary>The screens' shared helpers (missing from the tree; written from their callers).</summary>
    public static class StaticFunction
    {
        /// <summary>
        /// The server no longer knows the session (the account signed in elsewhere): tells the user why and ends
        /// the session, so that the user signs in again.
        /// </summary>
        public static void ReLogIn(string message)
        {
            Debug.LogWarning(message);
            LoginUI.userData = null;
        }
    }
}
