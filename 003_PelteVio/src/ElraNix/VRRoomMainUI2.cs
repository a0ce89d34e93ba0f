using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The main screen's root (missing from the tree; written from its callers): it keeps the interface mode the
    /// screens switch between (view, design, paint) and holds the design mode's operation panel. The scene manager
    /// sets the mode around scene loads and the plan editor's scene reads it, so the main screen outlives scene
    /// loads: the first one stays, a later copy (the first scene loaded again) removes itself.
    /// </summary>
    public partial class VRRoomMainUI2 : MonoBehaviour
    {
        public static VRRoomMainUI2 instance;

        public GameObject mOperaiontPanel;

        public InterfaceMode MInterfaceMode { get; set; }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
