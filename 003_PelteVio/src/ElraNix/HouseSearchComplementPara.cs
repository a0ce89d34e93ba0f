/*
 * Provides the area and room-count ("Shi") filter buttons for the house search. Each button is
 * paired by index with a value, a min and a max string from three parallel inspector lists. A
 * click copies those strings into public static fields, moves the highlight to that button, and
 * asks HouseSearchResultManager to reload; loadDataThread there reads the same static fields to
 * build its query. ReInit, and later enables while no details panel is open, clear the fields and
 * reselect the first button of each list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElraNix;

namespace ElraNix
{
public class HouseSearchComplementPara : MonoBehaviour {

    [SerializeField]
    private HouseSearchResultManager mSearchResultManager;
    [SerializeField]
    private GameObject mHouseDetailsPanel2;

    [SerializeField]
    private List<Button> mAreaButtonList;
    [SerializeField]
    private List<string> mAreaParaList;
    [SerializeField]
    private List<string> mAreaParaList_min;
    [SerializeField]
    private List<string> mAreaParaList_max;
    /// <summary>
    /// These statics are shared with HouseSearchResultManager, which reads them on every page load.
    /// </summary>
    public static string mSearchArea_min = string.Empty;
    public static string mSearchArea_max = string.Empty;
    [SerializeField]
    private Button mCurrentAreaButton;
    public static string mSearchArea = string.Empty;

    [SerializeField]
    private List<Button> mShiButtonList;
    [SerializeField]
    private List<string> mShiParaList;
    [SerializeField]
    private List<string> mShiParaList_min;
    [SerializeField]
    private List<string> mShiParaList_max;
    [SerializeField]
    private Button mCurrentShiButton;
    public static string mShiNum_min = string.Empty;
    public static string mShiNum_max = string.Empty;
    public static string mShiNum = string.Empty;
    /// <summary>
    /// Cleared by ReInit only; OnEnable leaves it unchanged.
    /// </summary>
    public static string m_sSearchAreaID = string.Empty;
    public static HouseSearchComplementPara Instance;
    private bool mIsStart;
    void Awake()
    {
        Instance = this;
    }
	/// <summary>
	/// mIsStart is false on the first enable because Start has not run yet, so the reset runs only
	/// on later re-enables. While UIManager reports the details panel open, the filters are kept,
	/// so they survive a return from the details view.
	/// </summary>
	void OnEnable () {
        if (mIsStart)
        {
            if (UIManager.instance != null)
            {
                if (!UIManager.instance.mIsDetailsPanelOpen)
                {
                    mShiNum = string.Empty;
                    mSearchArea = string.Empty;
                    mShiNum_min = string.Empty;
                    mShiNum_max = string.Empty;
                    mSearchArea_min = string.Empty;
                    mSearchArea_max = string.Empty;
                    SetButtonUnSelected(mCurrentAreaButton);
                    // Index 0 is used as the default choice, so both button lists must be
                    // non-empty.
                    mCurrentAreaButton = mAreaButtonList[0];
                    SetButtonSelected(mCurrentAreaButton);
                    SetButtonUnSelected(mCurrentShiButton);
                    mCurrentShiButton = mShiButtonList[0];
                    SetButtonSelected(mCurrentShiButton);
                }
            }
        }
	}

    /// <summary>
    /// Like the OnEnable reset, but unconditional, and it also clears m_sSearchAreaID;
    /// HouseSearchResultManager calls it before each new search.
    /// </summary>
    public void ReInit()
    {
        mShiNum = string.Empty;
        mSearchArea = string.Empty;
        m_sSearchAreaID = string.Empty;
        mShiNum_min = string.Empty;
        mShiNum_max = string.Empty;
        mSearchArea_min = string.Empty;
        mSearchArea_max = string.Empty;
        SetButtonUnSelected(mCurrentAreaButton);
        mCurrentAreaButton = mAreaButtonList[0];
        SetButtonSelected(mCurrentAreaButton);
        SetButtonUnSelected(mCurrentShiButton);
        mCurrentShiButton = mShiButtonList[0];
        SetButtonSelected(mCurrentShiButton);
    }

    void Start()
    {
        mIsStart = true;
        // The parameter lists must be at least as long as their button list, or indexing throws
        // here.
        int _count = mAreaButtonList.Count;
        for (int i = 0; i < _count; i++)
        {
            // Copies are taken into per-iteration locals because a C# for-loop variable is shared,
            // so a lambda capturing i would see its final value.
            Button _btn = mAreaButtonList[i];
            string _area = mAreaParaList[i];
            string _area_min = mAreaParaList_min[i];
            string _area_max = mAreaParaList_max[i];
            _btn.onClick.AddListener(() =>
            {
                // The old button is cleared before mCurrentAreaButton is replaced; clicking the
                // already selected button clears and reselects it, and still reloads.
                SetButtonUnSelected(mCurrentAreaButton);
                mSearchArea = _area;
                mSearchArea_min = _area_min;
                mSearchArea_max = _area_max;
                SetButtonSelected(_btn);
                mCurrentAreaButton = _btn;
                // loadData starts again at page 0 and stops any load already running.
                mSearchResultManager.loadData();
            });
        }
        _count = mShiButtonList.Count;
        for (int i = 0; i < _count; i++)
        {
            Button _btn = mShiButtonList[i];
            string _shi = mShiParaList[i];
            string _shi_min = mShiParaList_min[i];
            string _shi_max = mShiParaList_max[i];
            _btn.onClick.AddListener(() =>
            {
                SetButtonUnSelected(mCurrentShiButton);
                mShiNum = _shi;
                mShiNum_min = _shi_min;
                mShiNum_max = _shi_max;

                Debug.Log("mShiNum: " + mShiNum + " , mShiNum_min: " + mShiNum_min + " , mShiNum_max:" + mShiNum_max);

                SetButtonSelected(_btn);
                mCurrentShiButton = _btn;
                mSearchResultManager.loadData();
            });
        }
    }

    /// <summary>
    /// Null-tolerant, and a button without SelectedButtonState is skipped silently.
    /// </summary>
    private void SetButtonSelected(Button _btn)
    {
        if (_btn == null)
        {
            return;
        }
        SelectedButtonState _state = _btn.GetComponent<SelectedButtonState>();
        if (_state != null)
        {
            _state.Select();
        }
    }

    private void SetButtonUnSelected(Button _btn)
    {
        if (_btn == null)
        {
            return;
        }
        SelectedButtonState _state = _btn.GetComponent<SelectedButtonState>();
        if (_state != null)
        {
            _state.UnSelected();
        }
    }

}
}
