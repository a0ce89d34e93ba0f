using System;
using System.Collections;
using ElraNix.DataNotConfuser;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The login page's script (missing from the tree; written from its callers): a user name and a password typed
    /// into its fields, its sign-in button signs the REST client (AutoInterface) in with them and posts them as
    /// APIConnection.ReLoginThread does. The sign-in reply is the
    /// session the message centre and the screens' requests send: userData.data.user_id and .token. A refused
    /// sign-in shows the server's message and keeps the page.
    /// </summary>
    public class LoginUI : MonoBehaviour
    {
        /// <summary>The signed-in user's reply; null when no one is signed in.</summary>
        public static LoginData userData;

        public InputField m_UserNameInput;
        public InputField m_PasswordInput;
        public Button m_LoginButton;
        /// <summary>The server's message of a refused sign-in, or why the user must sign in again.</summary>
        public Text m_MessageText;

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

        void Start()
        {
            m_LoginButton.onClick.AddListener(OnClickLogin);
        }

        /// <summary>Shows the message on the page (a refused sign-in, or why the user must sign in again).</summary>
        public void ShowMessage(string _message)
        {
            m_MessageText.text = _message;
        }

        void OnClickLogin()
        {
            StartCoroutine(LoginThread(m_UserNameInput.text, m_PasswordInput.text));
        }

        IEnumerator LoginThread(string _user_name, string _password)
        {
            // the REST client's session (AutoInterface.GetToken: the plan and design saves) is the same user's; it signs
            // in first, as a later sign-in of a user ends the earlier one
            MelviVex.AutoInterface.Login(_user_name, _password);
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetLoginUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", _user_name);
            req.AddField("password", _password);
            req.Send();
            yield return StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("login result=>" + ((text != null) ? "received" : "empty"));
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        userData = JsonMapper.ToObject<LoginData>(text);
                        ShowMessage(string.Empty);
                        if (OnAnyLoginEvent != null) OnAnyLoginEvent(this, new LoginArgs { userData = userData });
                        gameObject.SetActive(false);
                        UIManager.instance.CheckAppVersion();
                    }
                    else
                    {
                        ShowMessage(data.message);
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
        }
    }
}
