using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The login screen (missing from the tree; written from its callers). Its sign-in reply is the session the
    /// message centre and the screens' requests send: userData.data.user_id and .token.
    /// </summary>
    public class LoginUI : MonoBehaviour
    {
        /// <summary>The signed-in user's reply; null when no one is signed in.</summary>
        public static LoginData userData;

        /// <summary>The signed-in session as the REST client's token: a new JsonToken with userData's user_id and
        /// token at each call; null when no one is signed in.</summary>
        public static MelviVex._jsonData.JsonToken NewToken
        {
            get
            {
                if (userData == null || userData.data == null) return null;
                return new MelviVex._jsonData.JsonToken { user_id = userData.data.user_id, token = userData.data.token };
            }
        }

        /// <summary>Raised when a user has signed in, with the sign-in reply.</summary>
        public static event System.EventHandler<LoginArgs> OnAnyLoginEvent;

        public class LoginArgs : System.EventArgs
        {
            public LoginData userData;
        }
    }
}
