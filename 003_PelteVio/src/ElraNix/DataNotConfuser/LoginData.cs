namespace ElraNix.DataNotConfuser
{
    /// <summary>The sign-in reply (app1/index/login): the envelope's code and message, and the user in data.
    /// Written from its callers (missing from the tree).</summary>
    public class LoginData : UIData
    {
        public string code;
        public string message;
        public LoginUserData data;
    }

    /// <summary>The signed-in user: id, name, the session token and the password it signed in with.</summary>
    public class LoginUserData : UIData
    {
        public string user_id;
        public string user_name;
        public string token;
        public string password;
    }

    /// <summary>The envelope's code and message alone, read first to tell a reply's branches apart.</summary>
    public class PreUIData : UIData
    {
        public string code;
        public string message;
    }
}
