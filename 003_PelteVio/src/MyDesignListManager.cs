/*
 * A Unity component that shows the signed-in user's items as a paged list in one of three
 * categories (design, publish, shop). It fills a fixed pool of NumberInPage slot controls with one
 * page at a time, fetched from MyDesignInterface. Page requests come from the tab buttons, the
 * pager's change event, the TurnPageDesignList and RefreshMyDesignList events, and the refresh
 * manager, and all of them reach a load coroutine through GotoPage, which picks the category from
 * the static m_pType. Each load stops the running coroutines, records m_pType and currentPage,
 * awaits the request, updates the no-data notice and pager, then fills the slots one per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelteVio;
using TorlaDex.Components;
using MelviVex;
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

public class MyDesignListManager: MonoBehaviour
{
    #region 参数
  
    /// <summary>
    /// Zero-based index of the page last requested. Each load coroutine sets it before its request,
    /// so Refresh and RefreshMyDesignList(false) reload the page the user is on.
    /// </summary>
    private int currentPage;

    /// <summary>
    /// Page count from the last successful response, rounded up so that a partial last page still
    /// counts.
    /// </summary>
    private int totalPage;

    /// <summary>
    /// Item count for the current category, written by the request through its out parameter.
    /// </summary>
    private int total = 0;

    /// <summary>
    /// 翻页引用
    /// </summary>
    public GalbevelUIPaginationView miaoUIPaginationView;

    /// <summary>
    /// 储存我的所有的设计
    /// </summary>
    private List<MyDesignPrefabControl> MyDesignPrefabControlList;

    /// <summary>
    /// List的容器
    /// </summary>
    [SerializeField]
    GameObject m_pListContainer;

    /// <summary>
    /// Page size. It sets the number of slots built, the count requested, and the offset (_page *
    /// NumberInPage); for example, page 2 with 3 per page requests from offset 6.
    /// </summary>
    [SerializeField]
    int NumberInPage = 3;

    /// <summary>
    /// View组件
    /// </summary>
    MyDesignListView m_pView;

    /// <summary>
    /// The three tab buttons are wired in InitButton to the parameterless Goto...Page methods, each
    /// of which restarts its category at page 0.
    /// </summary>
    [SerializeField]
    Button MyDesignButton;

    [SerializeField]
    Button MyPublishButton;

    [SerializeField]
    Button MyShopButton;

    /// <summary>
    /// 类型选择
    /// </summary>
    public static DisplayListType m_pType = DisplayListType.DisplayMyDesign;

    /// <summary>
    /// Items of the last loaded page, written by the request through its out parameter.
    /// </summary>
    private MelviVex._jsonData.JsonSearchInfo[] infos;

    /// <summary>
    /// Notice last loaded by DisplayNoData; it is hidden before any other notice is shown.
    /// </summary>
    private GameObject m_pNoDataNotice;

    /// <summary>
    /// Set on disable so the next OnEnable reloads the current page. The first OnEnable runs before
    /// Start with this still false, so only Start does the initial load.
    /// </summary>
    private bool NeedRefresh = false;

    #endregion


    /// <summary>
    /// Unregistering here pairs with the registration in OnEnable, so handlers are not added twice
    /// across enable and disable cycles.
    /// </summary>
    public void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.RefreshMyDesignList, RefreshMyDesignList);
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.TurnPageDesignList, OnTurnPage);
        GalbevelRefreshManager.UnRegisterRefreshAction(Refresh);
        NeedRefresh = true;
    }

    public void OnEnable()
    {
        PelteVio.PelteVio.RegisterEvent(ConstEventName.RefreshMyDesignList, RefreshMyDesignList);
        PelteVio.PelteVio.RegisterEvent(ConstEventName.TurnPageDesignList, OnTurnPage);
        GalbevelRefreshManager.RegisterRefreshAction(Refresh);
        if (NeedRefresh)
        {
            // Passes false so GotoPage reloads currentPage rather than page 0.
            RefreshMyDesignList(false);
        }
        
    }
    
    /// <summary>
    /// Order matters: the view and slot pool must exist before the first load uses them. The pager
    /// stays hidden until that load calls SetTotalPage. Button and pager listeners are added only
    /// after page 0 has finished loading, so clicks during that load are not handled.
    /// </summary>
    private IEnumerator Start()
    {
        m_pView = GetComponent<MyDesignListView>();
        CreateDesignPrefabList(NumberInPage);
        m_pView.ChangeToMyDesign();
        miaoUIPaginationView.Vanish();

        yield return StartCoroutine(GotoMyDesignPage(0));
        InitButton ();
        miaoUIPaginationView.OnCurrentPageNumberChangedEvent +=MiaoUIPaginationView_OnCurrentPageNumberChangedEvent;
        yield return null;
    }

    /// <summary>
    /// Waits one frame, then goes through OnTurnPage, which clamps negative pages and dispatches by
    /// category.
    /// </summary>
    IEnumerator _OnTurnPage(int _curpage)
    {
        yield return null;
        OnTurnPage(_curpage);
    }

    private void MiaoUIPaginationView_OnCurrentPageNumberChangedEvent(object sender, EventArgs e)
    {
        Debug.Log("Load Page : miaoUIPaginationView.CurrentPageNumber: " + miaoUIPaginationView.CurrentPageNumber);
        // Returns only when both the pager and currentPage are at page 0; any other page number,
        // including the current one, triggers a reload.
        if (miaoUIPaginationView.CurrentPageNumber.Equals(currentPage) && currentPage == 0)
        {
            Debug.Log("点击的是当前页面");
            return;
        }
        Debug.Log("==============================MiaoUIPaginationView_OnCurrentPageNumberChangedEvent "  );
        // The pager counts pages from 0, as the loads do. The load is deferred by a frame through
        // _OnTurnPage.
        StartCoroutine(_OnTurnPage(miaoUIPaginationView.CurrentPageNumber));

    }

    /// <summary>
    /// Called once from Start. Each call adds another listener to each button.
    /// </summary>
    public void InitButton()
    {
        MyDesignButton.onClick.AddListener(GotoMyDesignPage);
        MyPublishButton.onClick.AddListener(GotoMyPublishPage);
        MyShopButton.onClick.AddListener(GotoMyShopPage);

    }

    /// <summary>
    /// Stopping all coroutines first cancels a load still filling slots, so two loads never write
    /// the same slots. If m_pType matches none of the three values, nothing happens.
    /// </summary>
    public void GotoPage(int _page)
    {
        if (m_pType.Equals(DisplayListType.DisplayMyDesign))
        {
            StopAllCoroutines();
            StartCoroutine(GotoMyDesignPage(_page));
        }
        else if (m_pType.Equals(DisplayListType.DisplayMyPublish))
        {
            StopAllCoroutines();
            StartCoroutine(GotoMyPublishPage(_page));
        }
        else if (m_pType.Equals(DisplayListType.DisplayMyShop))
        {
            StopAllCoroutines();
            StartCoroutine(GotoMyShopPage(_page));
        }
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="_obj">int 数据</param>
    private void OnTurnPage(object _obj)
    {
        int _page = (int) _obj;
        if (_page < 0)
        {
            _page = 0;
        }
        GotoPage(_page);
    }

    /// <summary>
    /// 刷新作品列表
    /// </summary>
    /// <param name="_obj">bool数据  true 刷新  false 不清空数据 保持当前页面</param>
    private void RefreshMyDesignList(object _obj)
    {
        bool _isReload = (bool) _obj;

        if (_isReload)
        {
            GotoPage(0);
        }
        else
        {
            GotoPage(currentPage);
        }
        
    }

    /// <summary>
    /// Sets the pager's range to 0 through _total - 1; for example, 3 pages gives a range of 0..2.
    /// </summary>
    public void SetTotalPage(int _total)
    {
        miaoUIPaginationView.minPageNumber = 0;
        miaoUIPaginationView.MaxPageNumber = _total - 1;
        // currentPage and the pager count from 0; the pager shows page 0 as 1.
        miaoUIPaginationView.CurrentPageNumber = currentPage;
        miaoUIPaginationView.Show();
    }

    /// <summary>
    /// 切换到我的作品的页面
    /// </summary>
    private void GotoMyDesignPage()
    {
        InitSubUI();
        m_pView.ChangeToMyDesign();
        miaoUIPaginationView.Vanish();
        StopAllCoroutines();
        StartCoroutine(GotoMyDesignPage(0));
    }

    /// <summary>
    /// Loads one page of designs into the slots. The pager range is set only when page 0 is loaded,
    /// so turning pages keeps the range from that first load. The notice is shown when the request
    /// fails, or when page 0 reports a total of 0.
    /// </summary>
    IEnumerator GotoMyDesignPage(int _page)
    {
        foreach (var myDesignPrefabControl in MyDesignPrefabControlList)
        {
            myDesignPrefabControl.gameObject.SetActive(false);
        }
        m_pType = DisplayListType.DisplayMyDesign;
        currentPage = _page;
        RequestState state = RequestState.Undefined;
        yield return new WaitForAction(() =>
        {
            // Requests NumberInPage items starting at _page * NumberInPage with the login token;
            // total and infos are filled through out parameters.
            state = MyDesignInterface.GetMyDesignList( out total, out infos, LoginUI.NewToken, _page * NumberInPage,NumberInPage);
        });
        if (state.Equals(RequestState.Successful))
        {
            if (_page == 0)
            {
                if (total == 0)
                {
                    DisplayNoData(true);
                }
                else
                {
                    DisplayNoData(false);
                }
            }
            else
            {
                DisplayNoData(false);
            }
           
            // For example, total 7 with 3 per page gives 7 / 3.0 = 2.33, which rounds up to 3
            // pages.
            totalPage = (int)Math.Ceiling(total / (double)NumberInPage);
            if (currentPage == 0)
            {
                SetTotalPage(totalPage);                  
            }
        }
        else
        {
            DisplayNoData(true);
        }

        if (state.Equals(RequestState.Successful))
        {
            int _length = infos.Length;
            // An empty page 0 hides every slot and ends the load here; an empty later page falls
            // through and is hidden by the trailing loop.
            if (_length == 0 && _page == 0)
            {
                foreach (var myDesignPrefabControl in MyDesignPrefabControlList)
                {
                    myDesignPrefabControl.gameObject.SetActive(false);
                }
                Debug.LogError("返回空数据！");
                yield break;
            }
            // When the server returns more items than a page holds, only the first NumberInPage
            // fill slots.
            if (_length > NumberInPage)
            {
                for (int i = 0; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    // Type "2" goes to SetHouseId and "3" to SetSampleHouseId; any other type
                    // leaves the slot hidden.
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } 
                    else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }

                    // Yields until the end of the frame after each slot, so filling is spread over
                    // frames.
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                for (int i = 0; i < _length; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }
                    yield return new WaitForEndOfFrame();
                }
                // Hides the slots past the returned items; for example, 2 items with 3 per page
                // hides slot 2.
                for (int i = _length; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 切换到我的上传的页面
    /// </summary>
    private void GotoMyPublishPage()
    {
        InitSubUI();
        DisplayNoData(false);
        m_pView.ChangeToMyPublish();
        miaoUIPaginationView.Vanish();
        StopAllCoroutines();
        StartCoroutine(GotoMyPublishPage(0));
    }

    /// <summary>
    /// Same steps as the design load, with the publish request and without the early exit for an
    /// empty page 0. With zero items the fill loop does nothing and the trailing loop hides every
    /// slot.
    /// </summary>
    IEnumerator GotoMyPublishPage(int _page)
    {
        foreach (var myDesignPrefabControl in MyDesignPrefabControlList)
        {
            myDesignPrefabControl.gameObject.SetActive(false);
        }
        m_pType = DisplayListType.DisplayMyPublish;
        currentPage = _page;
        RequestState state = RequestState.Undefined;
        yield return new WaitForAction(() =>
        {
            state = MyDesignInterface.GetMyPublishList( out total, out infos, LoginUI.NewToken, _page * NumberInPage,NumberInPage);
        });
        if (state.Equals(RequestState.Successful))
        {
            if (_page == 0)
            {
                if (total == 0)
                {
                    DisplayNoData(true);
                }
                else
                {
                    DisplayNoData(false);
                }
            }
            else
            {
                DisplayNoData(false);
            }
            totalPage = (int)Math.Ceiling(total / (double)NumberInPage);
            if (currentPage == 0)
            {
                SetTotalPage(totalPage);                  
            }
        }
        else
        {
            DisplayNoData(true);
        }
        if (state.Equals(RequestState.Successful))
        {
            int _length = infos.Length;
            if (_length > NumberInPage)
            {
                for (int i = 0; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                for (int i = 0; i < _length; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }
                    yield return new WaitForEndOfFrame();
                }
                // Hides the slots past the returned items.
                for (int i = _length; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 切换到我的购买的页面
    /// </summary>
    private void GotoMyShopPage()
    {
        InitSubUI();
        DisplayNoData(false);
        m_pView.ChangeToMyShop();
        miaoUIPaginationView.Vanish();
        StopAllCoroutines();
        StartCoroutine(GotoMyShopPage(0));
    }

    /// <summary>
    /// Same steps as the publish load, with the shop request. In the over-length branch it waits
    /// one frame after all slots are filled instead of after each slot.
    /// </summary>
    IEnumerator GotoMyShopPage(int _page)
    {
        foreach (var myDesignPrefabControl in MyDesignPrefabControlList)
        {
            myDesignPrefabControl.gameObject.SetActive(false);
        }
        m_pType = DisplayListType.DisplayMyShop;
        currentPage = _page;
        RequestState state = RequestState.Undefined;
        yield return new WaitForAction(() =>
        {
            state = MyDesignInterface.GetMyShopList( out total, out infos, LoginUI.NewToken, _page * NumberInPage,NumberInPage);
        });
        if (state.Equals(RequestState.Successful))
        {
            if (_page == 0)
            {
                if (total == 0)
                {
                    DisplayNoData(true);
                }
                else
                {
                    DisplayNoData(false);
                }
            }
            else
            {
                DisplayNoData(false);
            }
            totalPage = (int)Math.Ceiling(total / (double)NumberInPage);
            if (currentPage == 0)
            {
                SetTotalPage(totalPage);                  
            }
        }
        else
        {
            DisplayNoData(true);
        }
        if (state.Equals(RequestState.Successful))
        {
            int _length = infos.Length;
            if (_length > NumberInPage)
            {
                for (int i = 0; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
            else
            {
                for (int i = 0; i < _length; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(true);
                    if (infos[i].value_type.Equals("2"))
                    {
                        MyDesignPrefabControlList[i].SetHouseId(infos[i].value_id);
                    } else if (infos[i].value_type.Equals("3"))
                    {
                        MyDesignPrefabControlList[i].SetSampleHouseId(infos[i].value_id);
                    }
                    else
                    {
                        MyDesignPrefabControlList[i].gameObject.SetActive(false);
                    }
                    yield return new WaitForEndOfFrame();
                }
                for (int i = _length; i < NumberInPage; i++)
                {
                    MyDesignPrefabControlList[i].gameObject.SetActive(false);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// 产生整个设计的页面
    /// </summary>
    public void CreateDesignPrefabList(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            GameObject obj = GalbevelUIManager.Instance.Instantiate("MyDesignPrefab",m_pListContainer.transform);
            obj.SetActive(true);
            MyDesignPrefabControl control = obj.GetComponent<MyDesignPrefabControl>();
            obj.SetActive(false);
            if (MyDesignPrefabControlList == null)
            {
                MyDesignPrefabControlList = new List<MyDesignPrefabControl>();
            }
            MyDesignPrefabControlList.Add(control);
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Hides the previous notice first. With true, it loads the notice for the current category
    /// under the container's parent and deactivates the pager object. With false, it destroys all
    /// three notices by name.
    /// </summary>
    public void DisplayNoData(bool _isDisplay)
    {
        if (m_pNoDataNotice != null)
        {
            m_pNoDataNotice.SetActive(false);
        }
        
        if (_isDisplay)
        {
            if (m_pType.Equals(DisplayListType.DisplayMyDesign))
            {
                m_pNoDataNotice = GalbevelUIManager.Instance.LoadUI("MyDesign", m_pListContainer.transform.parent);
                m_pNoDataNotice.SetActive(true);
            }
            else if (m_pType.Equals(DisplayListType.DisplayMyPublish))
            {
                m_pNoDataNotice = GalbevelUIManager.Instance.LoadUI("MyPublish", m_pListContainer.transform.parent);
                m_pNoDataNotice.SetActive(true);
            }
            else if (m_pType.Equals(DisplayListType.DisplayMyShop))
            {
                m_pNoDataNotice = GalbevelUIManager.Instance.LoadUI("MyBuy", m_pListContainer.transform.parent);
                m_pNoDataNotice.SetActive(true);
            }
            miaoUIPaginationView.gameObject.SetActive(false);
        }
        else
        {
            GalbevelUIManager.Instance.DestoryUI("MyDesign", 0f);
            GalbevelUIManager.Instance.DestoryUI("MyBuy", 0f);
            GalbevelUIManager.Instance.DestoryUI("MyPublish", 0f);
        }
    }

    /// <summary>
    /// Registered with GalbevelRefreshManager; it reloads the current page in the current category.
    /// </summary>
    public void Refresh()
    {
        GotoPage(currentPage);
    }

    /// <summary>
    /// Calls ReinitUI on each slot; it does nothing if the pool has not been built yet.
    /// </summary>
    public void InitSubUI()
    {
        if (MyDesignPrefabControlList != null)
        {
            for (int i = 0, n = MyDesignPrefabControlList.Count; i < n; i++)
            {
                MyDesignPrefabControlList[i].ReinitUI();
            }
        }
    }
}
