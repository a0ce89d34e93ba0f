using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The client's version-update screen, the "UpdateBG" UI (missing from the tree; written from its callers, which
    /// only read the client's version): m_CurVerNum is the version this client is, sent to the server's version
    /// check and shown on the about pages; the user guides are shown again when it changes.
    /// </summary>
    public class UpdateVersionUI : MonoBehaviour
    {
        public static string m_CurVerNum = Application.version;
    }
}
