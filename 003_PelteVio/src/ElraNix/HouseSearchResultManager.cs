/*
 * Drives a paged house-type search result list. Searches start from either LoadSearchResultUI
 * overload, the search button, a page change or the refresh action, and all end in loadDataThread.
 * That coroutine builds a query from the city text, the keyword and the static filters in
 * HouseSearchComplementPara, runs AutoInterface.GetHouseTypeInfoByKeyword_ui2 inside
 * WaitForAction, and converts the result to HouseListData. It then broadcasts the total count and
 * fills the uis slots through setHouseListData, which sets the pagination range when page 0 loads.
 * The static search_area_id and search_area_name carry the chosen city; SetDefaultDropDownValue
 * waits for the name before selecting a province.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElraNix.DataNotConfuser;
using MelviVex._jsonData;
using TorlaDex.Components;
using TorlaDex;
using PelteVio;
using MelviVex;

namespace ElraNix
{

    public class HouseSearchResultManager : MonoBehaviour
    {

        #region need param and init

        /// <summary>
        /// Set to Loading whenever loadData starts a load.
        /// </summary>
        protected LoadingState loadingState;

        [SerializeField]
        protected string search_name;

        [HideInInspector]
        public static string search_area_id = string.Empty;
        [HideInInspector]
        public static string search_area_name = string.Empty;

        [SerializeField]
        protected string search_style_id;
        /// <summary>
        /// currentPage is zero-based, as the pagination view keeps its pages (it shows them from one).
        /// For example, view page 3 is currentPage 2.
        /// </summary>
        protected int currentPage = 0;

    /// <summary>
    /// Page size. It is both the query limit and the multiplier for the offset, so page 2 with 20
    /// per page requests rows from offset 40.
    /// </summary>
    [SerializeField]
    protected int page_num = 20;




    /// <summary>
    /// Rebuilt on each load by loadDataThread.
    /// </summary>
    private HouseListData listData = null;

    [SerializeField]
    protected ScrollRect m_ScrollRect;

    /// <summary>
    /// Result slots, filled in order. Their count caps how many items show per page, and uis[0]
    /// anchors the user guide.
    /// </summary>
    [SerializeField]
        protected List<UIInterface> uis;

        [SerializeField]
        private Text mCityText;

        [SerializeField]
        private Text mKeywordText;

        [SerializeField]
        private Text mSearchResultNoticesText;

        [SerializeField]
        private InputField mInputSearchField;

        [SerializeField]
        private Button mSearchButton;
        [SerializeField]
        private Dropdown m_pCityListDropdown;

        [SerializeField]
        private GalbevelUIPaginationView galbevelUIPaginationView;

        public void Start()
        {
            mSearchButton.onClick.AddListener(OnClickSearchButton);
            AddGalbevelUIPaginationViewEvent();
            // Runs alongside the other setup but can be ended early, because loadData calls
            // StopAllCoroutines.
            StartCoroutine(SetDefaultDropDownValue());
            // Unregistered in OnDestroy, not OnDisable, so the guide event is still handled while
            // this object is hidden.
            PelteVio.PelteVio.RegisterEvent("UseGuide_SearchSampleHouseById", OnUserGuideClicked);
        }
        public void OnDestroy()
        {
            PelteVio.PelteVio.UnregisterEvent("UseGuide_SearchSampleHouseById", OnUserGuideClicked);
        }

        /// <summary>
        /// Polls once per frame through three waits: the static area name is set, a
        /// ProvinceCityDropdownListLoader child is found, and that loader reports Loaded.
        /// GetComponentInChildren without includeInactive skips inactive children, so the second
        /// wait also lasts until the loader is active.
        /// </summary>
        private IEnumerator SetDefaultDropDownValue()
        {
            while (string.IsNullOrEmpty(HouseSearchResultManager.search_area_name))
            {
                yield return new WaitForEndOfFrame();
            }
            ProvinceCityDropdownListLoader _dropdownLoader =
                base.gameObject.GetComponentInChildren<ProvinceCityDropdownListLoader>();
            while (_dropdownLoader == null)
            {
                _dropdownLoader =
                base.gameObject.GetComponentInChildren<ProvinceCityDropdownListLoader>();
                yield return new WaitForEndOfFrame();
            }
            while (!_dropdownLoader.loadState.Equals(LoadingState.Loaded))
            {
                yield return new WaitForEndOfFrame();
            }
            Dropdown _drop = _dropdownLoader.ProvinceDropdown;
            // An unmatched name gives index 0, so the first province is chosen.
            int _value = GetDropdownIndexByText(_drop, HouseSearchResultManager.search_area_name);
            // Assigning value raises the dropdown's onValueChanged when the index changes.
            _drop.value = _value;
            yield return null;
        }

    #endregion


    /// <summary>
    /// this function is used to add the function to change the current page index
    /// </summary>
    private void AddGalbevelUIPaginationViewEvent()
    {
        // Subscribed once, from Start.
        galbevelUIPaginationView.OnCurrentPageNumberChangedEvent += GalbevelUIPaginationView_OnCurrentPageNumberChangedEvent;
    }

    /// <summary>
    /// mainly used to change the page index
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GalbevelUIPaginationView_OnCurrentPageNumberChangedEvent(object sender, EventArgs e)
    {
        Debug.Log("Load Page : galbevelUIPaginationView.CurrentPageNumber: " + galbevelUIPaginationView.CurrentPageNumber);
        // A repeat event for page 0 while already on page 0 is ignored. Any other change reloads
        // that page.
        if (
            (galbevelUIPaginationView.CurrentPageNumber.Equals(currentPage))
             && currentPage == 0
            )
        {
            Debug.Log("点击的是当前页面");
            return;
        }
        // Unlike loadData, this does not stop running coroutines or set loadingState before
        // starting the page load.
        StartCoroutine(loadDataThread(galbevelUIPaginationView.CurrentPageNumber));
    }
    
    /// <summary>
    /// used to set the total page num 
    /// </summary>
    /// <param name="_total"></param>
    public void SetTotalPage(int _total)
    {
        // Pages are zero-based, so a total of 3 gives the range 0 to 2. The view is also moved to
        // currentPage and shown again.
        Debug.Log("SetTotalPage to " + _total);
        if (galbevelUIPaginationView != null)
        {
            galbevelUIPaginationView.minPageNumber = 0;
            galbevelUIPaginationView.MaxPageNumber = _total - 1;            
            galbevelUIPaginationView.CurrentPageNumber = currentPage;
            galbevelUIPaginationView.Show(null);
        }
    }

    //点击户型数据库中的搜索按钮，进行户型的搜索
    public void LoadSearchResultUI(string _city, string _keyword)
    {
        // This overload leaves AppRunData and the static search_area fields untouched, unlike the
        // three-argument version.
        Debuger.Log("这个会重置区域以及户型的参数！");
        if (HouseSearchComplementPara.Instance != null)
        {
            HouseSearchComplementPara.Instance.ReInit();
        }
        search_name = _keyword;
        //这个地方是激活还是shouw，shouw会进行动画展示，这里我们不需要动画，只需要激活即可。
        base.gameObject.SetActive(true);
        mCityText.text = _city;
        mInputSearchField.text = _keyword;
        loadData();
    }

    #region used to load data
    /// <summary>
    /// LoadData 
    /// </summary>
    /// <param name="_page"></param>
    public void loadData(int _page = 0)
    {
        // 必须先尝试stopallcoroutines！加载户型一定要先中断原有的请求！！！
        StopAllCoroutines();
        // The StopAllCoroutines above also ends SetDefaultDropDownValue if it is still waiting.
        currentPage = _page;
        loadingState = LoadingState.Loading;
        Debug.Log("Load Data _page =" + _page);
        StartCoroutine(loadDataThread(_page));
    }



    /// <summary>
    /// Stores the city, its id and the keyword in AppRunData and in the static search_area fields.
    /// Setting search_area_name is what lets a waiting SetDefaultDropDownValue go on.
    /// </summary>
    public void LoadSearchResultUI(string _city, string _keyword, string _area_id)
    {
        Debug.Log("LoadSearchResultUI: City: " + _city + " , _keyword: " + _keyword);
        AppRunData.SearchCity = _city;
        AppRunData.SearchCityId = _area_id;
        AppRunData.SearchKeyword = _keyword;

        Debuger.Log("这个会重置区域以及户型的参数！City: " + _city + " , Keyword: " + _keyword + ",search area id :" + _area_id);
        if (HouseSearchComplementPara.Instance != null)
        {
            HouseSearchComplementPara.Instance.ReInit();
        }
        search_name = _keyword;
        HouseSearchResultManager.search_area_id = _area_id;
        HouseSearchResultManager.search_area_name = _city;
        //这个地方是激活还是shouw，shouw会进行动画展示，这里我们不需要动画，只需要激活即可。
        base.gameObject.SetActive(true);
        int _index = GetDropdownIndexByText(m_pCityListDropdown, _city);
        m_pCityListDropdown.value = _index;
        Debug.Log("SetCityListDropDown value!");
        mCityText.text = _city;
        mInputSearchField.text = _keyword;
        loadData();
    }
    
    /// <summary>
    /// 此函数主要用于根据字符串与下拉框中的值，确定其value
    /// </summary>
    /// <param name="_drop"></param>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static int GetDropdownIndexByText(Dropdown _drop, string _str)
    {
        // Returns the first option whose trimmed text equals the trimmed string, so " A " matches
        // "A". With no options or no match it returns 0, which cannot be told apart from a match
        // on the first entry.
        if (_drop.options == null || _drop.options.Count == 0)
        {
            return 0;
        }

        int _count = _drop.options.Count;
        for (int i = 0; i < _count; i++)
        {
            if (_str.Trim().Equals(_drop.options[i].text.Trim()))
            {
                return i;
            }
        }
        return 0;
    }


    /// <summary>
    /// 修改此函数，直接获取连接的字符串即可。
    /// </summary>
    public string getLoadUrl()
    {
        return UrlManager.GetHouseListUrl();
    }
    //串行加载户型数据
    public void setHouseListData(HouseListData _data)
    {
        // Fills min(result count, slot count) slots. Slots past the result count are deactivated
        // from the end backwards; for example, 20 slots and 7 results fill slots 0–6 and
        // deactivate 7–19.
        int importantIndex = _data.data.list.Count;
        if (importantIndex > uis.Count)
        {
            importantIndex = uis.Count;
        }
        for (int i = 0; i < importantIndex; i++)
        {
            uis[i].setUIData(_data.data.list[i]);       
        }


        if (importantIndex < uis.Count)
        {
            for (int i = uis.Count, importantCount = _data.data.list.Count;
                   i > importantCount; i--)
            {
                uis[i - 1].gameObject.SetActive(false);
            }
        }

        try
        {
            int num_total = 0;
            // count takes priority over total_num; loadDataThread sets both to the same value.
            if (_data.data.count != null)
            {
                num_total = int.Parse(_data.data.count);
            }
            else if (_data.data.total_num != null)
            {
                num_total = int.Parse(_data.data.total_num);
            }
            else
            {
                Debuger.LogError("数量有问题，无法查看到~");
            }

            if (num_total == 0)
            {
                // Returning inside the try leaves the method, so a zero total skips both the guide
                // and the scroll reset below.
                return;
            }
            // Rounded up: 45 results at 20 per page give 3 pages.
            int num_page = (int)System.Math.Ceiling((double)num_total / (double)page_num);
            // Only page 0 sets the range, so turning pages does not reset the pagination view.
            if (currentPage == 0)
            {
                SetTotalPage(num_page);
            }

            DisplayUserGuideWithData();
        }
        catch (Exception ee)
        {
            // A count that fails int.Parse is logged here, and the scroll reset still runs.
            Debuger.LogError(ee.ToString());
        }
        if (m_ScrollRect != null)//每一页加载完以后，scrollrect移动到顶部
        {
            m_ScrollRect.verticalNormalizedPosition = 1.0f;
        }

    }

    private void OnClickSearchButton()
    {
        // Reads the keyword from mKeywordText, not from mInputSearchField, and restarts at page 0.
        search_name = mKeywordText.text;
        AppRunData.SearchKeyword = search_name;
        loadData();
    }

    #endregion
    #region 替换LoadData内容






    /// <summary>
    /// Always returns a non-null data list, empty for null or empty input, so setHouseListData can
    /// read list.Count safely.
    /// </summary>
    private HouseListData GetHouseListData(JsonHouseType[] housetypes)
    {
        HouseListData nowHouseListData = new HouseListData();
        nowHouseListData.code = "1001";

        HouseBaseData2 _data = new HouseBaseData2();
        _data.list = new List<HouseBaseData>();
        if (housetypes == null)
        {
            nowHouseListData.data = _data;
            return nowHouseListData;
        }
        if (housetypes.Length == 0)
        {
            nowHouseListData.data = _data;
            return nowHouseListData;

        }
        int _count = housetypes.Length;
        for (int i = 0; i < _count; i++)
        {
            // Null entries become null list items and reach setUIData unchanged.
            _data.list.Add(GetHouseBaseData(housetypes[i]));
        }

        nowHouseListData.data = _data;
        return nowHouseListData;
    }

    /// <summary>
    /// Maps one JSON house type to HouseBaseData and returns null for a null input.
    /// </summary>
    private HouseBaseData GetHouseBaseData(JsonHouseType _type)
    {
        if (_type == null)
        {
            return null;
        }
        HouseBaseData _data = new HouseBaseData();
        _data.house_id = _type.id;
        _data.img_house = _type.picture_front_cover;
        _data.name = _type.name;
        _data.outline = _type.outline;
        _data.shi_num = _type.pattern_bedroom;
        _data.ting_num = _type.pattern_living_room;
        _data.wei_num = _type.pattern_toilet;
        _data.chu_num = _type.pattern_kitchen;

        try
        {
            // The province is written once when it equals the city after trimming; otherwise the
            // city is appended. The area is then appended untrimmed, so province "P", city "C" and
            // area "R" give "PCR", while "P", "P", "R" gives "PR".
            if (_type.region_province.Trim().Equals(_type.region_city.Trim()))
            {
                _data.address = _type.region_province.Trim();
            }
            else
            {
                _data.address = _type.region_province.Trim() + _type.region_city.Trim();
            }

            _data.address = _data.address + _type.region_area;
        }
        catch (System.Exception ex)
        {
            // A null province or city throws in Trim and lands here, leaving address null or as
            // far as it was built.
            UnityEngine.Debug.LogError(ex.ToString());
            UnityEngine.Debug.LogError("地址转换的时候");
        }
            
        _data.area = _type.area;
 
        return _data;
    }



    /// <summary>
    /// Stores _page in currentPage and, on page 0, saves the city and keyword as a recent search.
    /// </summary>
    public IEnumerator loadDataThread(int _page)
    {
        Debug.Log("current Page : " + _page);
          currentPage = _page;
        if (_page == 0 && HouseSearchUIManager.Instance != null)
            HouseSearchUIManager.Instance.SaveRecentSearchKeyword(mCityText.text, search_name);

        JsonHouseType match = new JsonHouseType();
        match.region_province = mCityText.text;
        match.pattern_bedroom = HouseSearchComplementPara.mShiNum;

        string region = mCityText.text;
        string shinum_min = HouseSearchComplementPara.mShiNum_min;
        string shinum_max = HouseSearchComplementPara.mShiNum_max;
        string area_min = HouseSearchComplementPara.mSearchArea_min;
        string area_max = HouseSearchComplementPara.mSearchArea_max;



        int allcount = 0;
        JsonHouseType[] housetypes = null;
        yield return new WaitForAction(delegate ()
        {
            // The query asks for page_num rows from offset _page * page_num, with the city text as
            // region and the room and area ranges from HouseSearchComplementPara. allcount and
            // housetypes are captured locals, read after the yield.
            housetypes = AutoInterface.GetHouseTypeInfoByKeyword_ui2(out allcount, _page * this.page_num, this.page_num, search_name, region, string.Empty, string.Empty, area_min, area_max, shinum_min, shinum_max);
            listData = GetHouseListData(housetypes);
            listData.data.total_num = allcount.ToString();
        });
        if (allcount == 0)
        {
            // With no results the pagination is hidden; slots are still updated below.
            galbevelUIPaginationView.Vanish(null);
        }
        listData.data.count = allcount.ToString();
        // The count is sent as a boxed int; HouseSearchResultPlusFunction unboxes it with an int
        // cast.
        PelteVio.PelteVio.SendEvent(ConstEventName.SearchResultUIPrefabResultNum, allcount);

        setHouseListData(listData);
        yield return null;
    }




    #endregion






        public void OnDisable()
        {
        // Reloads the recent keyword list and removes the refresh action added in OnEnable.
        Debuger.LogError("OnDisable");
        if (HouseSearchUIManager.Instance != null)
        {
            HouseSearchUIManager.Instance.LoadRecentKeywords(true);
        }
        GalbevelRefreshManager.UnRegisterRefreshAction(Refresh);
        }

    /// <summary>
    /// 显示引导气泡并高亮户型图
    /// </summary>
    private void DisplayUserGuideWithData()
    {
        // The guide bubble is anchored on the first slot, so uis must not be empty.
        if (UserGuideManager.NeedUserGuide_ViewUI())
        {
            GameObject _go = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
            _go.SetActive(true);
            UserGuideManager.instance.DisplayGuideUi("SelectHouseType4", uis[0].gameObject.GetComponent<RectTransform>());
        }
    }
    /// <summary>
    /// If the first slot is not a BriefDesignInfoView, the as-cast gives null, and the resulting
    /// exception is caught and logged.
    /// </summary>
    private void OnUserGuideClicked(object _obj)
    {
        try
        {
            if (uis != null && uis.Count > 0)
            {
                (uis[0] as BriefDesignInfoView).SearchSampleHouseByHouseId();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
    public void OnEnable ()
    {
        GalbevelRefreshManager.RegisterRefreshAction(Refresh);
    }

    /// <summary>
    /// Reloads the current page through loadData, so any load in progress is stopped first.
    /// </summary>
    public void Refresh()
    {
        loadData(currentPage);
    }

    public void OnRectTransformDimensionsChange()
    {
    }
}
}
