/*
 * Runs a favorites panel with three tabs: design, house and product. Each tab handler shows its
 * grid, highlights its own button and underline, clears the other two, and asks its own list
 * component to load data. The design and house tabs share mHouseDesignGrid, and the product tab
 * uses mProductGrid. When the panel is enabled and mIsKeep is false, the design tab opens. Return
 * clears mIsKeep and asks the UI manager to destroy the panel. The last instance to run Awake is
 * published through the static instance field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PelteVio;

namespace ElraNix
{
    [RequireComponent(typeof(OnViewModeChange))]
    public class FavorPanelManager : UIInterface
    {

        [SerializeField]
        private Button mReturnButton;

        [SerializeField]
        private Button mDesignButton;
        [SerializeField]
        private SelectedButtonState mDesignButtonState;
        [SerializeField]
        private Button mHouseButton;
        [SerializeField]
        private SelectedButtonState mHouseButtonState;
        [SerializeField]
        private Button mProductButton;
        [SerializeField]
        private SelectedButtonState mProductButtonState;

        [SerializeField]
        private GameObject mHouseDesignGrid;
        [SerializeField]
        private GameObject mProductGrid;
        [SerializeField]
        private MyFavorDesignListUI2 mMyFavorDesignListUI2;
        [SerializeField]
        private MyFavorHouseListUI2 mMyFavorHouseListUI2;
        [SerializeField]
        private MyFavorProductListUI2 mMyFavorProductListUI2;
        [SerializeField]
        private GameObject mDesignLine;
        [SerializeField]
        private GameObject mHouseLine;
        [SerializeField]
        private GameObject mProductLine;

        /// <summary>
        /// Only read in OnEnable; when false, every enable reopens the design tab.
        /// </summary>
        private bool mIsKeep;

        public static FavorPanelManager instance;

        /// <summary>
        /// The data passed through UIInterface is ignored; the tab handlers load the lists
        /// themselves.
        /// </summary>
        public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
        {
        }
        void Awake()
        {
            instance = this;
        }

        void Start ()
        {
            // Listeners are wired in Start, which Unity runs after the first OnEnable, so that
            // first design-tab setup happens before any button listener exists.
            Init();
        }

        public void OnEnable()
        {
            if (!mIsKeep)
            {
                Debuger.Log("Click DesignButton when OnEnable!!!");
                // Called directly rather than through the button, so it works even before Init has
                // wired the listeners.
                OnClickDesignButton();
                
            }

        }

        private void Init()
        {
            mReturnButton.onClick.AddListener(Return);
            mDesignButton.onClick.AddListener(OnClickDesignButton);
            mHouseButton.onClick.AddListener(OnClickHouseButton);
            mProductButton.onClick.AddListener(OnClickProductButton);
        }

        private void Return()
        {

            mIsKeep = false;
            // The panel is removed through the UI manager by its UI name instead of being
            // deactivated.
            PelteVio.GalbevelUIManager.Instance.DestoryUI("mui_myfavorites", 0f);

        }

        /// <summary>
        /// click the collect database button!
        /// </summary>
        private void OnClickDesignButton()
        {
            // The design and house tabs share one grid and differ only in which list loads into
            // it.
            Debuger.LogError("OnClickDesignButton!");
            if (!mHouseDesignGrid.activeSelf)
            {
                mHouseDesignGrid.SetActive(true);
            }
            if (mProductGrid.activeSelf)
            {
                mProductGrid.SetActive(false);
            }
            mDesignButtonState.Select();
            mHouseButtonState.UnSelected();
            mProductButtonState.UnSelected();
            mDesignLine.SetActive(true);
            mHouseLine.SetActive(false);
            mProductLine.SetActive(false);
            // Loading runs last, after the grid and highlights are in place.
            mMyFavorDesignListUI2.loadData();
        }



        //点击我的收藏
        private void OnClickHouseButton()
        {
            Debuger.LogError("OnClickHouseButton!");
            if (!mHouseDesignGrid.activeSelf)
            {
                mHouseDesignGrid.SetActive(true);
            }
            if (mProductGrid.activeSelf)
            {
                mProductGrid.SetActive(false);
            }
            mHouseButtonState.Select();
            mDesignButtonState.UnSelected();
            mProductButtonState.UnSelected();
            mHouseLine.SetActive(true);
            mDesignLine.SetActive(false);
            mProductLine.SetActive(false);
            mMyFavorHouseListUI2.loadData();
        }



        //点击产品
        private void OnClickProductButton()
        {
            // The product tab is the only one that swaps grids, and the only one that calls
            // RemoveHouseInfo afterwards.
            Debuger.LogError("OnClickProductButton!");
            if (!mProductGrid.activeSelf)
            {
                mProductGrid.SetActive(true);
            }
            if (mHouseDesignGrid.activeSelf)
            {
                mHouseDesignGrid.SetActive(false);
            }
            mProductButtonState.Select();
            mHouseButtonState.UnSelected();
            mDesignButtonState.UnSelected();
            mProductLine.SetActive(true);
            mHouseLine.SetActive(false);
            mDesignLine.SetActive(false);
            mMyFavorProductListUI2.loadData();
            RemoveHouseInfo();
        }

        [SerializeField]
        private List<BriefDesignInfoView2> views;
        /// <summary>
        /// Clears house data and hides the download buttons on every view in the inspector-assigned
        /// list. Each view's GameObject must carry a HouseDesignDownloadState, since its result is
        /// used without a null check. An empty list returns at once.
        /// </summary>
        public void RemoveHouseInfo()
        {
            if (views.Count == 0)
            {
                return;
            }
            int _count = views.Count;
            for (int i = 0; i < _count; i++)
            {
                views[i].RemoveHouseBaseData();
                views[i].gameObject.GetComponent<HouseDesignDownloadState>().HideButtons();
            }
        }


    }
}
