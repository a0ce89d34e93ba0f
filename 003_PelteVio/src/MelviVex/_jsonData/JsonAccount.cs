namespace MelviVex._jsonData
{
    /// <summary>The signed-in user (app1/index/login).</summary>
    public class JsonUser
    {
        public string user_id;
        public string user_name;
    }

    /// <summary>An API token (v1705/token/claim); every later request sends it as "-token".</summary>
    public class JsonToken
    {
        public string token;
        public string user_id;
    }

    /// <summary>The id of an added item.</summary>
    public class JsonID
    {
        public string id;
    }

    /// <summary>The address of an uploaded file.</summary>
    public class JsonUrl
    {
        public string url;
    }
}
