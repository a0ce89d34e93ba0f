/*
 * Runs a two-container page carousel for score rows. currentItem and cacheItem each hold
 * pageItemCount row children. On each page change, one container, picked by comparing the two x
 * positions, is filled with the new page's rows, and both then shift 360 units in ten steps. Awake
 * lays out the grid for six rows and subscribes to the pagination view, and SetAllItemCount must
 * then pass the real total so MaxPageNumber and sizes are recomputed. The page handler shares
 * canMove, firstMove, moving and lastPagernumber with RightMove and LeftMove to choose the
 * direction, swap positions on a reversal and block overlapping slides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorlaDex;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ControlMove : MonoBehaviour {
	
	public GameObject currentItem;
	public GameObject cacheItem;
	/// <summary>
	/// Each container needs at least this many children, because every fill and reset loop calls
	/// GetChild with indices 0 to pageItemCount-1.
	/// </summary>
	public int pageItemCount = 6; //几个显示为一页
	public float smoothing = 0.02f;
    /// <summary>
    /// Its x is snapped to -361 before a forward reversal and to 0 before a backward reversal, and
    /// its height is resized to fit the rows that are showing.
    /// </summary>
    public GameObject _grid;

    public RectTransform itemTemplate_Prefab;
    public GalbevelUIPaginationView mPagino;
    /// <summary>
    /// Re-raised with the original sender after each page change that the handler processes while
    /// no slide is running.
    /// </summary>
    public event EventHandler OnCurrentPageNumberChangeEvent;
    /// <summary>
    /// Raised by OnItemDisplayed, by _RefreshUI and by LeftMove while it fills currentItem.
    /// </summary>
    public event EventHandler<GalbevelUIItemViewEventArgs<Miao_SampleHouseScoreItem>> OnItemDisplayedEvent;
    public Scrollbar scrollbar;

	//===============页面、翻页 UI框架信赖属性定义区===============//
	public delegate void OnChangeItem(Transform trans, int index);
	private OnChangeItem _onChangeItem;
	//===============================================================//

    private bool canMove;
    /// <summary>
    /// Set by the first forward page change, which snaps the grid and slides without swapping
    /// container positions.
    /// </summary>
    private bool firstMove;
    private Vector2 currentItemRect;
    private Vector2 cacheItemRect;

    private bool isDisplayedCacheItem()
    {
        return false;
    }

    private int itemCount;
    private int lastPagernumber;
    public bool flag;

    private void Change(Transform trans, int index)
    {
        Miao_SampleHouseScoreItem item = trans.GetComponent<Miao_SampleHouseScoreItem>();
        item.Init(index);
    }

    /// <summary>
    /// Turns a page-number change into one slide. The sign of CurrentPageNumber minus
    /// lastPagernumber picks the direction, and canMove holds the direction of the previous slide.
    /// A reversal first snaps the grid and swaps the two containers' positions. Example: going from
    /// page 1 to 2 right after a backward slide sets the grid to x -361, swaps the containers and
    /// runs RightMove.
    /// </summary>
    void mPagin0_OnCurrentPageNumberChangedEvent(object sender, EventArgs ev)
    {
        Debug.Log("==== OnCurrentPageNumberChangeEvent!!!");
        // A change that arrives during a slide is dropped without updating lastPagernumber.
        // RightMove and LeftMove call this handler again when they finish if the page still
        // differs, so the view catches up to the latest page.
        if (moving)
        {
            return;
        }
        if (mPagino.CurrentPageNumber - lastPagernumber > 0)
        {
            Debug.Log("====mPagino.CurrentPageNumber - lastPagernumber > 0");
            if (!firstMove)
            {
                _grid.GetComponent<RectTransform>().anchoredPosition = new Vector2(-361,0);
                // StartCoroutine runs RightMove up to its first yield at once, so moving is
                // already true when the else-if below is checked, and no second slide starts.
                StartCoroutine( RightMove(0.02f));
                firstMove = true;
                canMove = true;
            }
            // canMove false means the previous slide went left, so the grid snaps to x -361 and
            // the containers trade positions before sliding right.
            if (!canMove)
            {
                _grid.GetComponent<RectTransform>().anchoredPosition = new Vector2(-361,0);
                Vector2 temp = currentItem.GetComponent<RectTransform>().anchoredPosition;
                currentItem.GetComponent<RectTransform>().anchoredPosition = cacheItem.GetComponent<RectTransform>().anchoredPosition;
                cacheItem.GetComponent<RectTransform>().anchoredPosition = temp;
                StartCoroutine(RightMove(0.02f));
            }
            else if (!moving)
            {
                StartCoroutine(RightMove(0.02f));
            }
            if (mPagino.CurrentPageNumber == mPagino.MaxPageNumber )
            {
                Debug.Log("当前是最后一页");
            }
            // canMove now records that the last slide went right.
            canMove = true;
        }
        else if (mPagino.CurrentPageNumber - lastPagernumber < 0)
        {
            Debug.Log("====mPagino.CurrentPageNumber - lastPagernumber < 0");
            // The last slide went right, so the grid snaps back to x 0 and the containers trade
            // positions before sliding left.
            if (canMove)
            {
                _grid.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                Vector2 temp = currentItem.GetComponent<RectTransform>().anchoredPosition;
                currentItem.GetComponent<RectTransform>().anchoredPosition = cacheItem.GetComponent<RectTransform>().anchoredPosition;
                cacheItem.GetComponent<RectTransform>().anchoredPosition = temp;
                StartCoroutine(LeftMove(0.02f));
            }
            else if (!moving)
            {
                StartCoroutine(LeftMove(0.02f));
            }
                // canMove now records that the last slide went left.
                canMove = false;
        }
        // Updated for every processed change, including a zero difference, which starts no slide.
        lastPagernumber = mPagino.CurrentPageNumber;
        if (OnCurrentPageNumberChangeEvent != null)
        {
            OnCurrentPageNumberChangeEvent(sender, ev);
        }
    }

    private bool moving = false;
    /// <summary>
    /// Fills one container with the current page's rows, then slides both containers 360 units
    /// right in ten 36-unit steps. Each step waits times/10 seconds, which is 0.002 s for the 0.02
    /// passed in and so at least a frame. The container with the smaller x gets the new rows.
    /// Afterwards the other container's x is set to 0 and its rows are cleared with ResetUIData.
    /// </summary>
    private IEnumerator RightMove(float times)
    {
        Debug.Log("=== RightMove!!!");
        if (moving)
        {
            yield break;
        }
        moving = true;
        float dt = times / 10f;
        float rightDis = 36.0f;
        Vector2 cacheItemAnchoredPosition1 = cacheItem.GetComponent<RectTransform>().anchoredPosition;
        Vector2 currentItemAnchorPosition1 = currentItem.GetComponent<RectTransform>().anchoredPosition;
        Debug.Log("==== cacheItemAnchoredPosition : "+ cacheItemAnchoredPosition1.x + " , currentItemAnchorPosition : "+ currentItemAnchorPosition1.x);
        float curRightDis = cacheItemAnchoredPosition1.x;
        float curRightDis_2 = currentItemAnchorPosition1.x;
        bool isDisplayCurrentItem = currentItemAnchorPosition1.x < cacheItemAnchoredPosition1.x;

        if (currentItemAnchorPosition1.x < cacheItemAnchoredPosition1.x)
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                // On the last page, any slot whose global index page*pageItemCount+i reaches
                // itemCount is hidden. The grid height is cut to the remaining rows plus 12-unit
                // gaps, so two rows give 2*height+12. The scrollbar hides when two or fewer rows
                // remain.
                if(mPagino.CurrentPageNumber == mPagino.MaxPageNumber && mPagino.CurrentPageNumber * pageItemCount + i >= itemCount)
                {
                    Debug.Log("====== move right check!");
                    // With 14 items, 6 per page and last page 2: 14 - 12 = 2.
                    int lastPageItemNum = itemCount - mPagino.CurrentPageNumber * pageItemCount;
                    if (lastPageItemNum <= 2)
                    {
                        scrollbar.gameObject.SetActive(false);
                    }
                    currentItem.transform.GetChild(i).gameObject.SetActive(false);
                    _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lastPageItemNum * itemTemplate_Prefab.rect.height + (lastPageItemNum - 1) * 12);
                }
                else
                {
                    
                    // Other slots get the global index of their row; for example, page 1, slot 3
                    // at six per page becomes row 9.
                    currentItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().Init(mPagino.CurrentPageNumber * pageItemCount + i);
                }
                
            }
        }
        else
        {
            // Same filling as above, but into cacheItem and over six slots.
            for (int i = 0; i < 6; i++)
            {
                if (mPagino.CurrentPageNumber == mPagino.MaxPageNumber && mPagino.CurrentPageNumber * pageItemCount + i >= itemCount)
                {
                    int lastPageItemNum = itemCount - mPagino.CurrentPageNumber * pageItemCount;
                    if (lastPageItemNum <= 2)
                    {
                        scrollbar.gameObject.SetActive(false);
                    }
                    cacheItem.transform.GetChild(i).gameObject.SetActive(false);
                    _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lastPageItemNum * itemTemplate_Prefab.rect.height + (lastPageItemNum - 1) * 12);
                }
                else
                {
                    cacheItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().Init(mPagino.CurrentPageNumber * pageItemCount + i);
                }
            }
            Debug.Log(" === Display cacheItem!!!");
        }
       
        // Ten steps of 36 leave each container exactly 360 units right of its start.
        for (int a = 0; a < 10; a++)
        {
            cacheItemAnchoredPosition1.x += rightDis;
            currentItemAnchorPosition1.x += rightDis;
            cacheItem.GetComponent<RectTransform>().anchoredPosition = cacheItemAnchoredPosition1;
            currentItem.GetComponent<RectTransform>().anchoredPosition = currentItemAnchorPosition1;
            yield return new WaitForSeconds(dt);
        }
        // moving is cleared before the follow-up handler call below, so that call can start the
        // next slide.
        moving = false;
        if (isDisplayCurrentItem)
        {
            Vector2 temp = cacheItem.GetComponent<RectTransform>().anchoredPosition;
            temp.x = 0;
            cacheItem.GetComponent<RectTransform>().anchoredPosition = temp;
            for (int i = 0; i < pageItemCount; i++)
            {
                cacheItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().ResetUIData();
            }
        }
        else
        {
            Vector2 temp = currentItem.GetComponent<RectTransform>().anchoredPosition;
            temp.x = 0;
            currentItem.GetComponent<RectTransform>().anchoredPosition = temp;
            Debug.Log("=== Display CacheItem!!!");
            for (int i = 0; i < pageItemCount; i++)
            {
                currentItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().ResetUIData();
            }
        }
        // Replays a page change that the handler dropped during this slide.
        if (mPagino.CurrentPageNumber != lastPagernumber)
        {
            mPagin0_OnCurrentPageNumberChangedEvent(mPagino, EventArgs.Empty);
        }

    }

    /// <summary>
    /// Mirrors RightMove in the other direction. It first restores the full-page grid height of
    /// 1679 and shows the scrollbar again, undoing any last-page shrink, and reactivates the rows
    /// of the container that is not being filled. It then fills one container and slides both 360
    /// units left in ten steps.
    /// </summary>
    private IEnumerator LeftMove(float times)
    {
        Debug.Log("=== run LeftMove!");
        if (moving)
        {
            yield break;
        }
        moving = true;
        float dt = times / 10f;
        float rightDis = 36.0f;
        Vector2 cacheItemAnchoredPosition = cacheItem.GetComponent<RectTransform>().anchoredPosition;
        Vector2 currentItemAnchorPosition = currentItem.GetComponent<RectTransform>().anchoredPosition;
        Debug.Log("=== cacheItem Position: " + cacheItemAnchoredPosition.x + " , currentItem Position: " + currentItemAnchorPosition.x);
        float curRightDis = cacheItemAnchoredPosition.x;
        float curRightDis_2 = currentItemAnchorPosition.x;
        _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1679f);
        scrollbar.gameObject.SetActive(true);
        // When currentItem is right of cacheItem, currentItem gets the page's rows and each row is
        // also announced through OnItemDisplayedEvent. Otherwise cacheItem is filled.
        if (currentItemAnchorPosition.x > cacheItemAnchoredPosition.x)
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                cacheItem.transform.GetChild(i).gameObject.SetActive(true);
                currentItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().Init(mPagino.CurrentPageNumber * pageItemCount + i);
                if (OnItemDisplayedEvent != null)
                {
                    OnItemDisplayedEvent(this, new GalbevelUIItemViewEventArgs<Miao_SampleHouseScoreItem>(mPagino.CurrentPageNumber * pageItemCount + i, FindItemview(mPagino.CurrentPageNumber * pageItemCount + i)));
                }
            }
        }
        else
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                currentItem.transform.GetChild(i).gameObject.SetActive(true);
                cacheItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().Init(mPagino.CurrentPageNumber * pageItemCount + i);
            }
            Debug.Log(" === Display cacheItem!!!");
        }
        for (int a = 0; a < 10; a++)
        {
            cacheItemAnchoredPosition.x -= rightDis;
            currentItemAnchorPosition.x -= rightDis;
            cacheItem.GetComponent<RectTransform>().anchoredPosition = cacheItemAnchoredPosition;
            currentItem.GetComponent<RectTransform>().anchoredPosition = currentItemAnchorPosition;
            yield return new WaitForSeconds(dt);
        }
        moving = false;
        // A container that ends at x -360 or further left is moved to x 360. If currentItem does
        // not move, cacheItem's rows are cleared instead.
        if (currentItem.GetComponent<RectTransform>().anchoredPosition.x <= -360)
        {
            Vector2 temp = currentItem.GetComponent<RectTransform>().anchoredPosition;
            temp.x = 360;
            currentItem.GetComponent<RectTransform>().anchoredPosition = temp;
        }
        else
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                cacheItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().ResetUIData();
            }
        }
        // Same check for cacheItem. If it does not move, currentItem's rows are cleared.
        if (cacheItem.GetComponent<RectTransform>().anchoredPosition.x <= -360)
        {
            Vector2 temp = cacheItem.GetComponent<RectTransform>().anchoredPosition;
            temp.x = 360;
            cacheItem.GetComponent<RectTransform>().anchoredPosition = temp;
            Debug.Log(" === Display CurrentItem!!!");
        }
        else
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                currentItem.transform.GetChild(i).GetComponent<Miao_SampleHouseScoreItem>().ResetUIData();
            }
        }
        // Replays a page change dropped during the slide, as at the end of RightMove.
        if (mPagino.CurrentPageNumber != lastPagernumber)
        {
            mPagin0_OnCurrentPageNumberChangedEvent(mPagino, EventArgs.Empty);
        }
    }

    /** 调整初始化节目位置 */
    private void InitTransform()
    {
        // MaxPageNumber becomes the zero-based index of the last page. For example, 14 items at 6
        // per page give ceil(2.33)-1 = 2, 12 items give 12/6-1 = 1, and 0 items give -1.
        currentItem.SetActive(true);
        cacheItem.SetActive(true);
        if (itemCount % pageItemCount == 0)
        {
            mPagino.MaxPageNumber = (itemCount / pageItemCount) - 1;
        }
        else
        {
            mPagino.MaxPageNumber = (int)Math.Ceiling((double)itemCount / pageItemCount) - 1;
        }
       
        // A single page shows only the first itemCount rows of currentItem and hides cacheItem.
        // The grid is sized 347 wide and itemCount rows tall with 12-unit gaps, so four rows give
        // 4*height+36. The scrollbar hides at two rows or fewer.
        if (itemCount <= pageItemCount)
        {
            for (int i = 0; i < pageItemCount; i++)
            {
                if (i < itemCount)
                {
                    currentItem.transform.GetChild(i).gameObject.SetActive(true);
                    cacheItem.gameObject.SetActive(false);
                    if (itemCount <= 2)
                    {
                        scrollbar.gameObject.SetActive(false);
                    }
                }
                else
                {
                    currentItem.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 347);
            _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemCount * itemTemplate_Prefab.rect.height + (itemCount - 1) * 12);
        }
        else
        {
            // With more than one page, every row in both containers shows and the grid takes the
            // fixed 707 by 1679 size that LeftMove also restores.
            for (int i = 0; i < pageItemCount; i++)
            {
                currentItem.transform.GetChild(i).gameObject.SetActive(true);
                cacheItem.transform.GetChild(i).gameObject.SetActive(true);
            }
            scrollbar.gameObject.SetActive(true);
            _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 707);
            _grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1679f);
        }
    }

    public void OnItemDisplayed(int index, Miao_SampleHouseScoreItem view)
    {
        if (OnItemDisplayedEvent != null)
        {
            OnItemDisplayedEvent(this, new GalbevelUIItemViewEventArgs<Miao_SampleHouseScoreItem>(index, view));
        }
    }

    /// <summary>
    /// Collects every row view under this object, inactive ones included, whose Index lies in the
    /// current page's range, in index order. Views in both containers are scanned once per slot.
    /// Cache rows start with negative indices from Awake, so they match no page until a slide fills
    /// them.
    /// </summary>
    public Miao_SampleHouseScoreItem[] GetAllDisplayedItemView()
    {
        int pageNumber = mPagino.CurrentPageNumber;
        List<Miao_SampleHouseScoreItem> l = new List<Miao_SampleHouseScoreItem>();
        Miao_SampleHouseScoreItem[] lst_itemviews = this.GetComponentsInChildren<Miao_SampleHouseScoreItem>(true);
        for (int i = pageNumber * pageItemCount; i < (pageNumber + 1) * pageItemCount; i++)
        {
            foreach (Miao_SampleHouseScoreItem lst_itemview in lst_itemviews)
            {
                if (lst_itemview.Index == i)
                {
                    l.Add(lst_itemview);
                }
            }
        }
        return l.ToArray();
    }

    /// <summary>
    /// Returns null when index is not on the current page, because only that page's views are
    /// searched.
    /// </summary>
    public Miao_SampleHouseScoreItem FindItemview(int index)
    {
        Miao_SampleHouseScoreItem[] itemviews = GetAllDisplayedItemView();
        foreach (Miao_SampleHouseScoreItem view in itemviews)
        {
            if (view.Index == index)
            {
                return view;
            }
        }
        return null;
    }

    /// <summary>
    /// Recomputes MaxPageNumber, row visibility and grid size for the new total. Container
    /// positions are not touched.
    /// </summary>
    public void SetAllItemCount(int allCount)
    {
        itemCount = allCount;
        InitTransform();
    }

    /// <summary>
    /// Re-announces each current-page row through OnItemDisplayedEvent 0.05 s apart, so six rows
    /// take about 0.3 s.
    /// </summary>
    IEnumerator _RefreshUI()
    {
        foreach (var item in GetAllDisplayedItemView())
        {
            OnItemDisplayed(item.Index, item);
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }

    public void RefreshUI()
    {
        StartCoroutine(_RefreshUI());
    }

    // Use this for initialization
    void Awake()
    {
        // With the default pageItemCount of 6, this placeholder count is one full page, giving
        // MaxPageNumber 0 until SetAllItemCount supplies the real total.
        itemCount = 6;
        currentItemRect = currentItem.GetComponent<RectTransform>().anchoredPosition;
        cacheItemRect = cacheItem.GetComponent<RectTransform>().anchoredPosition;
        InitTransform();
        mPagino.OnCurrentPageNumberChangedEvent += new EventHandler(mPagin0_OnCurrentPageNumberChangedEvent);
        // currentItem rows get indices 0, 1, 2 and so on, and cacheItem rows get -1, -2 and so on,
        // so no cache row falls in a page range before it is filled.
        Miao_SampleHouseScoreItem[] cItems = currentItem.GetComponentsInChildren<Miao_SampleHouseScoreItem>(true);
        for (int i = 0; i < cItems.Length; i++)
        {
            Miao_SampleHouseScoreItem cItem = cItems[i];
            cItem.Init(i);
        }
        Miao_SampleHouseScoreItem[] catCacheItems = cacheItem.GetComponentsInChildren<Miao_SampleHouseScoreItem>(true);
        for (int i = 0; i < catCacheItems.Length; i++)
        {
            Miao_SampleHouseScoreItem cacheItemView = catCacheItems[i];
            cacheItemView.Init(-i - 1);
        }
    }
}
