using System;

namespace MelviVex
{
    /// <summary>
    /// A server reply: the envelope {"code":"1001","message":...,"data":...}. State reads the code as a RequestState
    /// (Undefined for a code it does not name).
    /// </summary>
    public class JsonRequest
    {
        public string code;
        public string message;

        public RequestState State
        {
            get
            {
                int n;
                if (code != null && int.TryParse(code, out n) && Enum.IsDefined(typeof(RequestState), n))
                    return (RequestState)n;
                return RequestState.Undefined;
            }
        }
    }

    /// <summary>A server reply whose data is a T.</summary>
    public class JsonRequest<T> : JsonRequest
    {
        public T data;
    }
}
