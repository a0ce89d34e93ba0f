/*
 * Drives the right sidebar of the main UI, which holds a mini map panel and a house-type album
 * panel, each with an enter button shown only while its panel is closed. The Instance property
 * loads the Sidebar_Right prefab under the MainUIPrefabMainPart object on first use, and Start
 * also records the component as the instance. While alive, the sidebar listens for the view-mode
 * change event and shows itself only in design mode. InitForSceneLoaded and InitForSceneExited set
 * the panel states for entering and leaving a scene.
 */
using PelteVio;
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Update_mivivia.Modules.MiaoUI2.Scripts
{
    public class MiaoUI2_Sidebar_Right : MonoBehaviour
    {

        public static MiaoUI2_Sidebar_Right instance;

        public Button button_exit;
    
        public Button button_minmap_enter;
        public Button button_album_hosetype_enter;
        public Button button_minmap_exit;
        public Button button_album_hosetype_exit;
        public RectTransform minmap;
        public RectTransform album_hosetype;
        [SerializeField]
        private static string m_sDockParentName = "MainUIPrefabMainPart";

        /// <summary>
        /// Returns null, after logging an error, when no instance exists and the dock parent cannot
        /// be found; once set, the existing instance is returned without loading again.
        /// </summary>
        public static MiaoUI2_Sidebar_Right Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject goDocParent = GameObject.Find(m_sDockParentName);
                    if (goDocParent != null)
                    {
                        GameObject go = GalbevelUIManager.Instance.LoadUI("Sidebar_Right", goDocParent.transform);
                        instance = go.GetComponent<MiaoUI2_Sidebar_Right>();
                        return instance;
                    }
                    else
                    {
                        Debug.LogError("Can not find GameObject: " + m_sDockParentName);
                    }
                }
                Debug.Log("尝试激活侧边栏！");
                return instance;
            }
        }

        private void Start()
        {
            // Runs for an instance loaded from the prefab as well as for one placed in a scene, so
            // either way later calls to Instance find it.
            instance = this;

            if (button_exit != null)
            {
                button_exit.onClick.AddListener(delegate
                {
                    InitForSceneExited();
                });
            }
            // Each enter and exit pair swaps a panel's visibility with that of its enter button,
            // so after a click exactly one of the two is shown.
            button_minmap_enter.onClick.AddListener(delegate
            {
                minmap.gameObject.SetActive(true);
                button_minmap_enter.gameObject.SetActive(false);
            });
            button_album_hosetype_enter.onClick.AddListener(delegate
            {
                album_hosetype.gameObject.SetActive(true);
                button_album_hosetype_enter.gameObject.SetActive(false);
            });
            button_minmap_exit.onClick.AddListener(delegate
            {
                minmap.gameObject.SetActive(false);
                button_minmap_enter.gameObject.SetActive(true);
            });
            button_album_hosetype_exit.onClick.AddListener(delegate
            {
                album_hosetype.gameObject.SetActive(false);
                button_album_hosetype_enter.gameObject.SetActive(true);
            });
        }

        public void InitForSceneLoaded()
        {
            // On scene load the mini map starts open with its enter button hidden, and the album
            // starts closed with its enter button shown.
            button_minmap_enter.gameObject.SetActive(false);
            button_album_hosetype_enter.gameObject.SetActive(true);
            minmap.gameObject.SetActive(true);
            album_hosetype.gameObject.SetActive(false);
        }
        public void InitForSceneExited()
        {
            button_minmap_enter.gameObject.SetActive(false);
            button_album_hosetype_enter.gameObject.SetActive(false);
            minmap.gameObject.SetActive(false);
            album_hosetype.gameObject.SetActive(false);
        }

        public void OnEnable()
        {
            PelteVio.PelteVio.RegisterEvent(ConstEventName.ChangeViewMode, DisableWhenNotDesignMode);
        }

        public void OnDisable()
        {
        }

        /// <summary>
        /// Unregistration happens only here and not in OnDisable, so a sidebar hidden by
        /// DisableWhenNotDesignMode still receives the event that shows it again.
        /// </summary>
        public void OnDestroy()
        {
            PelteVio.PelteVio.UnregisterEvent(ConstEventName.ChangeViewMode, DisableWhenNotDesignMode);
        }

        public void DisableWhenNotDesignMode(object _obj)
        {
            // The event payload must be an InterfaceMode; a payload of any other type makes this
            // cast throw.
            var _mode = (InterfaceMode)_obj;
            if (!_mode.Equals(InterfaceMode.DesignMode))
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }
}
