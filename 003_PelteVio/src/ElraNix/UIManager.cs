/*
 * Switches the scene between the main page, design mode, VR and the full-view panorama viewer,
 * mostly by toggling assigned GameObjects and broadcasting ChangeViewMode through
 * PelteVio.SendEvent. A static instance set in Awake lets other code call SetTransMoveState to
 * turn the TransMove component on or off, which the save-image dialog does while it is open.
 */
using UnityEngine;
using UnityEngine.UI;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using ElraNix.ImageList;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
    public class UIManager : MonoBehaviour
    {

        public GameObject m_pMainCanvas;

        #region static参数
        public static UIManager instance;
        #endregion
        #region 参数列表
        public GameObject m_DesignPage;
        public GameObject m_EasyTouch;
        public GameObject LogInPage;

        [SerializeField]
        GameObject mFavorPanelBG;
        [SerializeField]
        GameObject mRightPanel;
        [SerializeField]
        GameObject mOperaiontPanel;
        [SerializeField]
        GameObject mDetailsPanel;

        bool mIsFaverPanelOpen = false;

        public bool mIsDetailsPanelOpen = false;

        public FullView m_FullView;
        public GameObject m_FullViewGameObject;
        public GameObject m_FullViewUI;
        public ImageIconList m_vrImageIconList;
        public GameObject m_FirstPersonPrefab;
        #endregion
        [SerializeField]
        private TransMove m_TransMove;

        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }



        #region 公共函数
        public void gotoDesign()
        {
            if (LogInPage != null)//用于会员登录的情况
            {
                LogInPage.SetActive(false);
            }
            // In design mode the view-mode event goes out first, then the operation panel and
            // EasyTouch are shown and VRRoomMainUI2 is told the mode.
            PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, InterfaceMode.DesignMode);
            SetOperationPanelActive(true);
            m_EasyTouch.SetActive(true);
            VRRoomMainUI2.instance.MInterfaceMode = InterfaceMode.DesignMode;
        }

        /// <summary>
        /// 设置操作面板的显示状态，面板未指定时从 VRRoomMainUI2 获取。
        /// </summary>
        private void SetOperationPanelActive(bool _isActivie)
        {
            // When the field is unassigned, borrows VRRoomMainUI2's panel and caches it; if
            // neither is available, the call does nothing.
            if (mOperaiontPanel == null)
            {
                if (VRRoomMainUI2.instance != null && VRRoomMainUI2.instance.mOperaiontPanel != null)
                {
                    mOperaiontPanel = VRRoomMainUI2.instance.mOperaiontPanel;
                    mOperaiontPanel.SetActive(_isActivie);
                }
            }
            else
            {
                mOperaiontPanel.SetActive(_isActivie);
            }
        }

        /// <summary>
        /// 回到公众会员的首页。
        /// </summary>
        public void GotoMainPage()
        {
            // Deselects any product before tearing the design view down.
            PelteVio.PelteVio.SendEvent(ConstEventName.UnSelectProduct, null);
            if (LogInPage != null)//用于会员登录的情况
            {
                LogInPage.SetActive(false);
            }
            SetOperationPanelActive(false);
            m_EasyTouch.SetActive(false);

            PelteVio.GalbevelUIManager.Instance.DestoryUI("MiniMapUI");

            // LoadScene completes in a later frame, so the lines below still run against the
            // current scene.
            UnityEngine.SceneManagement.SceneManager.LoadScene("empty");
            if (DesignSave.instance != null)
            {
                DesignSave.instance.gameObject.SetActive(false);
            }

            PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, InterfaceMode.ViewMode);
            VRRoomMainUI2.instance.MInterfaceMode = InterfaceMode.ViewMode;

            // House data is reset only when a HouseDesignManager exists.
            if (HouseDesignManager.instance != null)
            {
                HouseDesignManager.instance.resetAndRemoveHouse();
            }
        }

        public void gotoVR()
        {
            if (LogInPage != null)//用于会员登录的情况
            {
                LogInPage.SetActive(false);
            }
            m_DesignPage.SetActive(false);
            m_EasyTouch.SetActive(false);
        }

        public void GoToFullView(HouseDetailsData2 _houseDetailsData2, HouseInfoType _type)
        {
            // Full-view mode hides the first-person rig and the house design object; QuitFullView
            // reverses these four activation changes.
            m_FullViewUI.SetActive(true);
            m_FullViewGameObject.SetActive(true);
            m_vrImageIconList.setDataList(_houseDetailsData2, _type);
            m_FirstPersonPrefab.SetActive(false);
            HouseDesignManager.instance.gameObject.SetActive(false);
        }

        public void SetVRImage(string _url)
        {
            m_FullView.Init(_url);
        }

        public void QuitFullView()
        {
            m_FirstPersonPrefab.SetActive(true);
            m_FullViewUI.SetActive(false);
            m_FullViewGameObject.SetActive(false);
            HouseDesignManager.instance.gameObject.SetActive(true);
        }
        #endregion

        public static void SetTransMoveState(bool _isMove)
        {
            // Null-safe: the call is ignored before Awake has run or when no TransMove is
            // assigned.
            if (instance != null && instance.m_TransMove != null)
            {
                instance.m_TransMove.enabled = _isMove;
            }
        }

        public void CheckAppVersion()
        {
            StartCoroutine(APIConnection.instance.CheckUpdateVersion());
        }
    }
}
