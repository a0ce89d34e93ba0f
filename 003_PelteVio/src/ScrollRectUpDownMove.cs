/*
 * Feeds the house search list into an ExtendScrollRect as its delegate and tracks which row is
 * selected. Start wires the up and down buttons, sets the delegate and reloads. GetCellView then
 * fills each recycled cell from _data, updates the state of the arrow buttons and hooks the cell's
 * click event. The selection is kept in four places: the static miaoBtn, each cell's Outline, each
 * cell's isCanClicked, and the matching _data entry. This lets a recycled cell redraw the same
 * highlight. The static canMove and moving flags are shared by every instance; moving is only read
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using TorlaDex;
using TorlaDex.Components;
using System.Collections.Generic;

/// <summary>
/// One record for each row. RefreshCellView copies these fields into the cell, and the selection
/// handlers update isCanClicked.
/// </summary>
public class UIDataFamilySearchItemData : UIDateBase
{
    public int type = 2;
    public string imageURL;//建筑物返回的图片信息
    public string defaultImageURL;//该物体的图片
    public bool isCollect = false;
    public int index = 0;
    public string house_id;
    public bool isCanClicked = false;
    public string cellText;

    /// <summary>
    /// Because of its lowercase name this is a separate method from ToString and has to be called
    /// by name.
    /// </summary>
    public string toString()
    {
        return "house id: " + house_id + " ,type :" + type + " , isCollect: " + isCollect.ToString();
    }
}

//滚动条的控制脚本
public class ScrollRectUpDownMove : MonoBehaviour, EnhancedUI.EnhancedScroller.IExtendScrollRectDelegate
{
    public Button upButton;
    public Button downButton;
    public Color greenColor, greyColor;
    public ScrollRect scrollRect;
    private float _scrollPosition;
    public float continueTime;

    public ExtendScrollRect vScroller;
    public List<UIDataFamilySearchItemData> _data;
    public ExtendScrollRect.TweenType vScrollerTweenType;
    public EnhancedScrollerCellView cellViewPrefab;

    /// <summary>
    /// Maps a data index to the RectTransform of the first cell built for it. Later cells that show
    /// the same index do not replace that entry.
    /// </summary>
    public Dictionary<int, RectTransform> _transDict = new Dictionary<int, RectTransform>();

    /// <summary>
    /// Set to false after the first GetCellView call. Index 0 is preselected only if it is the
    /// first cell built.
    /// </summary>
    private bool flag = true;
    /// <summary>
    /// The currently selected button. It is static, so every instance of this script shares it.
    /// </summary>
    static GalbevelUIButton miaoBtn = null;
    public static bool canMove = false;

    static public bool moving = false;

    void Awake()
    {
    }
    void Start()
    {
        upButton.onClick.AddListener(OnClickedUpButton);
        downButton.onClick.AddListener(OnClickedDownButton);

        // The delegate is assigned before ReloadData, so the reload takes its counts, sizes and
        // cells from this object.
        vScroller.Delegate = this;
        vScroller.ReloadData();

        if (scrollRect.GetComponent<ExtendScrollRect>().obj != null)
        {
            // Only the direct children of obj that carry a GalbevelUIButton get the selection
            // handler.
            scrollRect.GetComponent<ExtendScrollRect>().obj.transform.ForEachOnlyRootChildren(delegate (Transform item)
            {
                var btn = item.GetComponent<GalbevelUIButton>();
                
                if (btn != null)
                {
                    btn.OnPointerClickEvent += button_OnPointerClickEvent;

                }

            });
        }
        else
        {
            Debug.LogError("查找的物体为空");
        }
    }

    /// <summary>
    /// Moves the selection to the clicked button. Example: with row 2 selected, clicking row 5
    /// turns off row 2's outline and flag, turns on row 5's outline and flag, sets
    /// _data[5].isCanClicked to true and _data[2].isCanClicked to false. With no previous
    /// selection, the button's current outline state decides whether it counts as selected.
    /// </summary>
    private void button_OnPointerClickEvent(object sender, GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData> e)
    {
        GalbevelUIButton btn = sender as GalbevelUIButton;
        if (miaoBtn == btn)
        {
            btn.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = true;
            Debug.Log("两次点击的按钮一样");
        }
        else if (miaoBtn != null)
        {
            btn.transform.GetComponent<Outline>().enabled = true;
            miaoBtn.transform.GetComponent<Outline>().enabled = false;
            miaoBtn.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = false;
            btn.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = true;

        }
        else if (btn.transform.GetComponent<Outline>().enabled == false)
        {
            btn.transform.GetComponent<Outline>().enabled = false;
            btn.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = false;

        }
        else
        {
            btn.transform.GetComponent<Outline>().enabled = true;
            btn.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = true;
        }

        // Runs in every branch, so the _data entry for btn is marked selected even when the third
        // branch left its outline off.
        _data[btn.GetComponent<ScrollRectItem_CellView>().index].isCanClicked = true;
        if (miaoBtn != null && miaoBtn != btn)
        {
            _data[miaoBtn.GetComponent<ScrollRectItem_CellView>().index].isCanClicked = false;
        }

        miaoBtn = btn;
    }

    private void OnClickedUpButton()
    {
        // canMove is set before stepping, so later GetCellView calls start updating the up button.
        // No step starts while moving is true. The last argument is true for up and false for
        // down.
        canMove = true;
        if (!moving)
        {
            scrollRect.GetComponent<ExtendScrollRect>().MoveItemPosition(vScrollerTweenType, continueTime, null, true);         

        }
    }

    private void OnClickedDownButton()
    {
        canMove = true;
        if (!moving)
        {
            scrollRect.GetComponent<ExtendScrollRect>().MoveItemPosition(vScrollerTweenType, continueTime, null, false);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// 获取第dataIndex的大小
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    public float GetCellViewSize(ExtendScrollRect scroller, int dataIndex)
    {
        return 183;
    }

    /// <summary>
    /// 有多少个cell
    /// </summary>
    /// <param name="scroller"></param>
    /// <returns></returns>
    public int GetNumberOfCells(ExtendScrollRect scroller)
    {
        // _data has to be assigned before Start calls ReloadData.
        return _data.Count;
    }

    /// <summary>
    /// 返回cell，通常用在无限滚动条中
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <param name="cellIndex"></param>
    /// <returns></returns>
    public EnhancedScrollerCellView GetCellView(ExtendScrollRect scroller, int dataIndex, int cellIndex)
    {

        Debug.Log("dataIndex=" + dataIndex);

        // The arrow state follows the index of the cell being built. Example: with 10 items,
        // building index 9 greys out the down button, and building index 3 afterwards enables it
        // again.
        if (dataIndex == _data.Count - 1)
        {
            downButton.interactable = false;
            downButton.GetComponent<Image>().color = greyColor;
        }
        else
        {
            downButton.interactable = true;
            downButton.GetComponent<Image>().color = greenColor;
        }
        // Until an arrow has been clicked, the up button keeps whatever state it had before.
        if (canMove)
        {
            if (dataIndex == 0)
            {
                upButton.interactable = false;
                upButton.GetComponent<Image>().color = greyColor;
            }
            else
            {
                upButton.interactable = true;
                upButton.GetComponent<Image>().color = greenColor;
            }
        }

        // The prefab must carry ScrollRectItem_CellView. Otherwise `as` gives null and the next
        // line throws.
        ScrollRectItem_CellView cellview = scroller.GetCellView(cellViewPrefab) as ScrollRectItem_CellView;
        cellview.name = "Cell" + dataIndex.ToString();

        // SetData refreshes the cell at once, including its outline and collect icons.
        cellview.SetData(_data[dataIndex]);


        if (!_transDict.ContainsKey(dataIndex))
        {
            _transDict.Add(dataIndex, cellview.GetComponent<RectTransform>());
        }

        GalbevelUIButton btn = cellview.GetComponent<GalbevelUIButton>();
        // The handler is removed before it is added, so a recycled cell keeps a single subscription.
        btn.OnPointerClickEvent -= btn_OnPointerClickEvent;
        btn.OnPointerClickEvent += btn_OnPointerClickEvent;

        // On the first build only, index 0 becomes the selected row.
        if (dataIndex == 0 && flag)
        {
            Debug.Log("第一次执行");
            cellview.transform.GetComponent<Outline>().enabled = true;
            cellview.transform.GetComponent<ScrollRectItem_CellView>().isCanClicked = true;
            miaoBtn = btn;
        }
        flag = false;


        return cellview;
    }
    /// <summary>
    /// Passes the clicked row's index to the SearchHouseTypeMessage in a parent.
    /// </summary>
    private void btn_OnPointerClickEvent(object sender, GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData> e)
    {
        GalbevelUIButton btn = sender as GalbevelUIButton;
        var cellView = btn.GetComponent<ScrollRectItem_CellView>();

        Debug.Log("v= " + cellView.isCollect + " , " + cellView.isCanClicked + " , " + cellView.index);

        btn.GetComponentInParent<SearchHouseTypeMessage>().OnChildClicked(cellView.index);

    }

}
