// Stand-in for UnityEngine.Networking's UnityWebRequest.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public void Dispose() { }
    }
}
