using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The main screen's root (missing from the tree; written from its callers): it keeps the interface mode the
    /// screens switch between (view, design, paint) and holds the design mode's operation panel.
    /// </summary>
    public class VRRoomMainUI2 : MonoBehaviour
    {
        public static VRRoomMainUI2 instance;

        public GameObject mOperaiontPanel;

        public InterfaceMode MInterfaceMode { get; set; }

        void Awake()
        {
            instance = this;
        }
    }
}
