using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The main screen's root (missing from the tree; written from its callers): it keeps the interface mode the
    /// screens switch between (view, design, paint) and holds the design mode's operation panel. The scene manager
    /// sets the mode around scene loads (and sends ChangeViewMode, which it follows) and the plan editor's scene and
    /// the first-use guides read it, so the main screen outlives scene loads: the first one stays, a later copy (the
    /// first scene loaded again) removes itself.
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
            PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.ChangeViewMode, OnChangeViewMode);
        }

        void OnDestroy()
        {
            if (instance != this) return;
            PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.ChangeViewMode, OnChangeViewMode);
        }

        void OnChangeViewMode(object _mode)
        {
            MInterfaceMode = (InterfaceMode)_mode;
        }
    }
}
