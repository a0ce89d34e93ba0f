/*
 * Fills a search-results preview panel and its scrolling result list. Two SetUIData overloads
 * write one record, either a sample house or a house type, into the shared detail panel datas. The
 * third overload takes a list: it pushes item data into the visible cells of testScrollRectMove,
 * syncs each cell's collect icons, and rebuilds dicts so a clicked index can be turned back into
 * its item and sent on through PelteVio.SendEvent. datas must be assigned before any detail
 * overload runs, either in the inspector or by Start's fallback lookup; Start also subscribes to
 * the panel's three breadcrumb button events. GetIndexData flips one item's collect flag in the
 * stored list and then re-runs the whole list fill.
 */
using MaterialUI;
using PelteVio;
using TorlaDex;
using ElraNix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds inspector-assigned references to the detail panel and the scroll view, plus the last list
/// passed in, which the click and collect-toggle methods read back later.
/// </summary>
public class SearchHouseTypeMessage : MonoBehaviour
{

    #region 搜索户型---------

    /// <summary>年以上按钮点击的事件
    /// 样板间的数据添加到这个脚本
    /// </summary>
    public ScrollRectUpDownMove testScrollRectMove;
    /// <summary>
    /// Every detail SetUIData overload dereferences this, so it must be set before they are called;
    /// if it is left empty in the inspector, Start fills it from the children.
    /// </summary>
    public FamilySearchDataInfoPanel datas;

    private bool flag;
    public UIDataSearchHourceType houseTypeDatas;
    public UIDataSearchSampleHouse sampleHouseData;

    /// <summary>
    /// Keys are list positions 0..Count-1 from the last list fill, not the items' own index field.
    /// SetUIData(List) clears and refills it, and OnChildClicked resolves clicks through it.
    /// </summary>
    public Dictionary<int, UIDataFamilySearchItemData> dicts = new Dictionary<int, UIDataFamilySearchItemData>();

    #region MiaoUILibEvent

    /// <summary>
    /// 点击item的event
    /// </summary>
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemClickedCollectButtonEvent;
    /// <summary>
    /// 鼠标进入事件
    /// </summary>
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemMouseEnterEvent;
    /// <summary>
    /// 鼠标退出事件
    /// </summary>
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemMouseExitEvent;
    /// <summary>
    /// 点击item的"收藏"按钮后的回调函数。
    /// </summary>
    public void OnFamilySearchItemClickedCollectButton(int index)
    {
        // The null check means the notification is raised only when at least one handler is
        // subscribed; otherwise the click is silently dropped.
        if (OnFamilySearchItemClickedCollectButtonEvent != null)
        {
            OnFamilySearchItemClickedCollectButtonEvent(this, new GalbevelUIItemViewEventArgs(index));
        }
    }


    /// <summary>
    /// 鼠标“进入”时的回调函数
    /// </summary>
    /// <param name="index"></param>
    public void OnFamilySearchItemMouseEnter(int index)
    {
        // The hovered index is wrapped in the event args unchanged, so subscribers receive the
        // same number the caller passed in.
        if (OnFamilySearchItemMouseEnterEvent != null)
        {
            OnFamilySearchItemMouseEnterEvent(this, new GalbevelUIItemViewEventArgs(index));
        }

    }
    /// <summary>
    /// 鼠标“退出”时的回调函数
    /// </summary>
    /// <param name="index"></param>
    public void OnFamilySearchItemMouseExit(int index)
    {
        // Follows the same pattern as the enter callback: raised only when subscribed, and the
        // index is passed through unchanged.
        if (OnFamilySearchItemMouseExitEvent != null)
        {
            OnFamilySearchItemMouseExitEvent(this, new GalbevelUIItemViewEventArgs(index));
        }

    }
    #endregion

    #endregion

    /// <summary>
    /// 填制样板间的预览界面数据
    /// </summary>
    /// <param name="_SampleHouseData"></param>
    public void SetUIData(UIDataSearchSampleHouse _SampleHouseData)
    {
        // Builds a breadcrumb from three optional strings. Each non-null string shows its button
        // and each null one hides it, and every shown label except the last gets " > " appended.
        // For example, searchFamilyType "A", familyTypeName null and stype "B" go to the fifth
        // branch, which shows "A > " and "B" and hides the middle button. When all three are null,
        // none of the six tests match and the else branch runs, showing all three buttons with
        // labels " > ", " > " and null.
        if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype == null)
        {
            // Each line fetches the FamilySearchDataInfoPanel component again from datas's
            // GameObject before reaching the button.
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType;
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);

        }
        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype == null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName;
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);

        }
        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;

        }
        else if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype == null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName;
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);

        }

        else if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }

        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }
        else
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }




        datas.styleTitle.text = _SampleHouseData.styleTitle;
        // The three region parts are joined with no separator; in C# string concatenation a null
        // part becomes empty, so a missing city, for example, just drops out of the text.
        datas.region.text = _SampleHouseData.region_province + _SampleHouseData.region_city + _SampleHouseData.region_country;
        datas.aress.text = _SampleHouseData.aress;
        // Writes four counts, each passed through UpperWord and followed by the characters for
        // room, hall, kitchen and bathroom, in that fixed order.
        datas.bedRoom.text = DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_bedroom) + "室" + DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_livingroom) + "厅"
                           + DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_kitchen) + "厨" + DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_toilet) + "卫";
        datas.buildingArea.text = _SampleHouseData.buildingArea;
        datas.insideSpace.text = _SampleHouseData.insideSpace;
        // The style row's parent is shown for sample houses; the house-type overload hides the
        // same parent instead.
        datas.style.transform.parent.gameObject.SetActive(true);

        // The text is reset first so styles from an earlier call do not carry over. The loop then
        // appends each style followed by two spaces, so styles {"X","Y"} become "X  Y  ". Because
        // styles.Length is read, styles must not be null.
        datas.style.text = null;
        for (int i = 0; i < _SampleHouseData.styles.Length; i++)
        {
            datas.style.text += _SampleHouseData.styles[i] + "  ";
        }

        datas.descriptionOfDesign.text = _SampleHouseData.specification_design;

        // The background image is loaded through an ImageLoader component on imageBg, starting
        // from the record's URL.
        ImageLoader imageLoader = datas.imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(_SampleHouseData.imageURL);



        // A null or empty price hides the whole price panel, and no parsing is attempted.
        if (string.IsNullOrEmpty(_SampleHouseData.softdecoration_totalprice))
        {
            datas.softdecoration_totalpricePanel.gameObject.SetActive(false);
        }
        else
        {
            datas.softdecoration_totalpricePanel.gameObject.SetActive(true);
            float tempTotalPrice = 0.0f;
            // If the price parses as a float, values above 10000 are shown in units of ten
            // thousand yuan. For example, 25000 becomes 2.5, and the "####.####" format keeps up
            // to four decimals with no trailing zeros, giving "2.5万元". Exactly 10000 is not above
            // the limit, so it shows as "10000元". A string that does not parse is shown unchanged.
            if (float.TryParse(_SampleHouseData.softdecoration_totalprice, out tempTotalPrice))
            {
                if (tempTotalPrice > 10000)
                {
                    float tempTP = tempTotalPrice / 10000;
                    string str = tempTP.ToString("####.####");
                    datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = str + "万元";
                }
                else
                {
                    datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = tempTotalPrice.ToString() + "元";
                }

            }
            else
            {
                datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = _SampleHouseData.softdecoration_totalprice;
            }

        }
        //大按钮

        {
            // For sample houses the buy button is shown and the drawing button is hidden, with its
            // listeners cleared so a handler left by a house-type call cannot fire.
            datas.buyButton.gameObject.SetActive(true);
            datas.drawingHouseTypeButton.gameObject.SetActive(false);
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();

            // This only relabels the decoration button and attaches a logging listener; its active
            // state is not changed here.
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "进入设计";
            datas.DecorationButton.onClick.AddListener(() =>
            {
                Debug.Log("点击的样板间的  进入设计的按钮");

            });
        }

        // Clearing listeners before adding OnClickedBuyButton means the buy handler is attached
        // exactly once, however many times this overload runs.
        datas.buyButton.onClick.RemoveAllListeners();
        datas.buyButton.onClick.AddListener(OnClickedBuyButton);


    }
    /// <summary>
    /// 填制样板间的预览界面数据
    /// </summary>
    /// <param name="_houseTypeData"></param>
    public void SetUIData(UIDataSearchHourceType _houseTypeData)
    {
        // Uses the same breadcrumb rules as the sample-house overload. Each non-null string shows
        // its button, every shown label except the last ends in " > ", and the all-null case also
        // falls through to the else branch.
        if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName == null && _houseTypeData.stype == null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType;

            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);


        }
        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName != null && _houseTypeData.stype == null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);

            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName;

            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);


        }
        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName == null && _houseTypeData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);

            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;


        }
        else if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName != null && _houseTypeData.stype == null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName;


            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(false);


        }

        else if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName == null && _houseTypeData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(false);

            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;

        }

        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName != null && _houseTypeData.stype != null)
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(false);

            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;
        }
        else
        {
            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.gameObject.SetActive(true);
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.gameObject.SetActive(true);

            datas.GetComponent<FamilySearchDataInfoPanel>().searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName + " > ";
            datas.GetComponent<FamilySearchDataInfoPanel>().styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;
        }








        // Unlike the sample-house overload, this one fills no style text and no price, and it
        // hides both rows further down.
        datas.styleTitle.text = _houseTypeData.styleTitle;

        //这个值可能为null
        datas.region.text = _houseTypeData.region_province + _houseTypeData.region_city + _houseTypeData.region_country;

        datas.aress.text = _houseTypeData.aress;
        datas.buildingArea.text = _houseTypeData.buildingArea;
        datas.insideSpace.text = _houseTypeData.insideSpace;
        datas.bedRoom.text = DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_bedroom) + "室" + DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_livingroom) + "厅"
                           + DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_kitchen) + "厨" + DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_toilet) + "卫";


        // The drawing guide opens only for records without paint data. It runs after the header
        // fields are filled but before the drawing button is shown below, and the guide targets
        // that button's transform.
        if (!_houseTypeData.hasPaintHouseData)
        {
            DisplayUserGuide_Paint();
        }



        datas.descriptionOfDesign.text = _houseTypeData.specification_design;
        // This hides the parent that the sample-house overload shows, so the style row disappears
        // when switching from a sample house to a house type.
        datas.style.transform.parent.gameObject.SetActive(false);

        ImageLoader imageLoader = datas.imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(_houseTypeData.imageURL);
        datas.softdecoration_totalpricePanel.gameObject.SetActive(false);

        // For house types, buy is hidden and both the drawing and decoration buttons are shown,
        // the reverse of the sample-house layout for buy and drawing.
        datas.buyButton.gameObject.SetActive(false);
        datas.drawingHouseTypeButton.gameObject.SetActive(true);
        datas.DecorationButton.gameObject.SetActive(true);

        // The choice depends on whether a 2D floor-plan JSON exists. Without it, the drawing
        // button is labelled "去画户型" and the decoration button gets colour #000000 with all
        // listeners removed, so clicking it does nothing. With it, the label becomes "修改户型" and
        // the decoration button turns #60910A and gets a logging listener. Both cases reset the
        // drawing button's listeners before adding the panel's own handler, so it is attached
        // once.
        if (!_houseTypeData.hasHouse2dJson)
        {
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();
            datas.drawingHouseTypeButton.transform.FindChild("Text").GetComponent<Text>().text = "去画户型";
            datas.drawingHouseTypeButton.onClick.AddListener(datas.OnClick_DrawingHouseTypeButton);

            Color green2;
            // TryParseHtmlString writes the parsed colour into the out variable; its bool result
            // is not checked, which relies on the literal hex string being valid.
            ColorUtility.TryParseHtmlString("#000000", out green2);
            datas.DecorationButton.GetComponent<Image>().color = green2;
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "3D装修";
            datas.DecorationButton.onClick.RemoveAllListeners();
        }
        else
        {
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();
            datas.drawingHouseTypeButton.transform.FindChild("Text").GetComponent<Text>().text = "修改户型";
            datas.drawingHouseTypeButton.onClick.AddListener(datas.OnClick_DrawingHouseTypeButton);

            Color green2;
            ColorUtility.TryParseHtmlString("#60910A", out green2);
            datas.DecorationButton.GetComponent<Image>().color = green2;
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "3D装修";
            datas.DecorationButton.onClick.AddListener(() =>
            {
                Debug.Log("点击了3D装修的按钮");
            });
        }


    }
    /// <summary>
    /// 点击购买按钮之后发送去商城的事件
    /// </summary>
    public void OnClickedBuyButton()
    {

        Debug.Log("点击了购买按钮");
        // The event carries no payload, so receivers learn only that buy was pressed, not which
        // house it was for.
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.SearchSampleHouse_GoToShop, null);
    }

    /// <summary>
    /// 填充预览界面的数据
    /// </summary>
    public void GetUIdataHouseTypeData()
    {

    }
    #region 初始化和
    /// <summary>
    /// 动态加载自带的查找房型的脚本
    /// </summary>
    void Start()
    {
        // This fallback runs once, at Start, so a datas reference left empty until after Start
        // stays null.
        if (datas == null)
        {
            datas = GetComponentInChildren<FamilySearchDataInfoPanel>();
        }

        // These subscriptions happen once per component lifetime. The three handlers below only
        // log, so breadcrumb clicks currently have no further effect.
        datas.OnClickedSearchHouseButtonEvent += Mui_FamilySearch_OnClickedSearchHouseButtonEvent;
        datas.onClickedFamilyTypeNameButtonEvent += Mui_FamilySearch_onClickedFamilyTypeNameButtonEvent;
        datas.OnClickedStyleNameButtonEvent += Mui_FamilySearch_OnClickedStyleNameButtonEvent;
    }

    private void Mui_FamilySearch_OnClickedStyleNameButtonEvent()
    {
        Debug.Log("点击了风格名称的按钮");
    }

    private void Mui_FamilySearch_onClickedFamilyTypeNameButtonEvent()
    {
        Debug.Log("点击了户型名字的按钮");
    }

    private void Mui_FamilySearch_OnClickedSearchHouseButtonEvent()
    {
        Debug.Log("点击了户型搜索的按钮");
    }

    void Awake()
    {
    }
    void Update()
    {
    }

    #endregion


    #region 初始化显示数据
    #region 给样板间的界面填充对应的数据

    /// <summary>
    /// 点击item的时候，显示所属类搜索到的数据，并检测填充收藏的信息
    /// </summary>
    List<UIDataFamilySearchItemData> tempListData;
    /// <summary>
    /// 首次样板间滑动界面的时候用这个数据往界面上填充数据
    /// </summary>
    /// <param name="listDatas"></param>
    public void SetUIData(List<UIDataFamilySearchItemData> listDatas)
    {
        // The list is stored before the null check, so a null call also clears the stored list. A
        // later GetIndexData then skips its toggle and lands back here, where it logs and returns.
        tempListData = listDatas;
        if (listDatas == null)
        {
            Debug.LogError("SearchHouseTypeMessage.SetUIData listDatas is null!");
            return;
        }
        else if (listDatas.Count == 0)
        {
            // An empty list only logs an error and then continues: dicts is cleared, both loops do
            // nothing, and the scroll view receives the empty list.
            Debug.LogError("SearchHouseTypeMessage.SetUIData listDatas.Count is 0!");
        }

        // Visible cells are refreshed from the new list first, and only then is the list handed to
        // the scroll view as its data.
        SetAllUIData(listDatas);
        testScrollRectMove._data = listDatas;
        dicts.Clear();
        for (int i = 0; i < listDatas.Count; i++)
        {
            if (i == 0)
            {
                // Only the first item is marked clickable here; the flags on the other items are
                // left as they were.
                listDatas[0].isCanClicked = true;
            }
            //添加收藏的校验
            if (testScrollRectMove._transDict.ContainsKey(i))
            {
                Transform collectG = testScrollRectMove._transDict[i].transform.FindChild("CollectButton");
                if (collectG != null)
                {
                    if (listDatas[i].isCollect) collectG.gameObject.SetActive(true);
                    collectG.transform.FindChild("CancleCollect").gameObject.SetActive(!listDatas[i].isCollect);
                    collectG.transform.FindChild("CollectImage").gameObject.SetActive(listDatas[i].isCollect);
                }
            }
            // Add would throw on a repeated key, but dicts was cleared just before the loop and i
            // is unique, so each position is added once.
            dicts.Add(i, listDatas[i]);
        }
    }


    /// <summary>
    /// 给SearchHouseTypeMessage界面添加数据:
    /// 当滑动滚动条时，只修改显示的CellView的数据
    /// </summary>
    /// <param name="_listDatas"></param>
    public void SetAllUIData(List<UIDataFamilySearchItemData> _listDatas)
    {
        // This walks the live cells rather than the list. A cell whose current index falls outside
        // the list is skipped, so for a 3-item list, cells with index 3 or above keep their old
        // content. Each remaining cell copies its item's fields, and its index is overwritten with
        // the item's own index, which can differ from the list position it was read from.
        foreach (KeyValuePair<int, RectTransform> item in testScrollRectMove._transDict)
        {
            ScrollRectItem_CellView itemCellView = item.Value.GetComponent<ScrollRectItem_CellView>();
            if (itemCellView.index < 0 || itemCellView.index >= _listDatas.Count) continue;
            UIDataFamilySearchItemData itemData = _listDatas[itemCellView.index];
            itemCellView.isCollect = itemData.isCollect;
            itemCellView.index = itemData.index;
            itemCellView.type = itemData.type;
            // Stopping the Image's coroutines before starting a new load means a slower download
            // for the cell's previous item cannot finish later and replace the new picture.
            itemCellView.image.StopAllCoroutines();
            itemCellView.image.StartCoroutine(LoadImage(itemCellView.image, itemData.imageURL));
            itemCellView.house_id = itemData.house_id;
        }
    }
    /// <summary>
    /// 切换指定项的收藏状态并刷新界面。
    /// </summary>
    /// <param name="index">ScrollRectItem_CellView.index</param>
    public void GetIndexData(int index)
    {
        // Only a null list or a null element is guarded against. An index outside the list throws
        // ArgumentOutOfRangeException before anything changes. After the flag flips, the full list
        // fill runs again, which reapplies the icons and rebuilds dicts.
        if (tempListData != null && tempListData[index] != null)
        {
            tempListData[index].isCollect = !tempListData[index].isCollect;
        }

        //更新界面
        SetUIData(tempListData);
    }

    /// <summary>
    /// 点击item之后的回调函数
    /// </summary>
    /// <param name="index"></param>
    public void OnChildClicked(int index)
    {
        Debug.Log("index=" + index);

        // index must be a key of dicts, that is, 0 to Count-1 of the last list fill; any other
        // value throws KeyNotFoundException.
        OnClickDisplayInfo(dicts[index]);
    }
    /// <summary>
    /// 样板间的预览数据进行传插
    /// </summary>
    /// <param name="_item"></param>
    public void OnClickDisplayInfo(UIDataFamilySearchItemData _item)
    {
        Debug.Log("OnClickDisplayInfo:Image:  " + _item.imageURL);
        // The whole item is sent as the event payload, so whatever handles the display event works
        // on the same object that is stored in tempListData.
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.SearchSampleHouse_DisplayInfo, _item);
    }

    /// <summary>
    /// 动态加载图片
    /// </summary>
    /// <param name="image"></param>
    /// <param name="image_URL"></param>
    /// <returns></returns>
    IEnumerator LoadImage(Image image, string image_URL)
    {
        // The coroutine suspends until the WWW download finishes. An error string means the
        // failure is logged and the image is left untouched.
        WWW www = new WWW(image_URL);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }
        else if (www.isDone)
        {
            Texture2D texture = www.texture;
            // The sprite covers the whole texture with a centred pivot. Assigning it to
            // overrideSprite displays it while leaving the Image's assigned sprite field as it
            // was.
            Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.overrideSprite = sprite;
        }
    }
    #endregion

    #endregion

    #region 户型引导
    /// <summary>
    /// 搜索样板间显示去画户型的引导
    /// </summary>
    void DisplayUserGuide_Paint()
    {
        // Returns early without datas because the guide needs the drawing button's transform. Any
        // exception from the guide calls is caught and logged, so a guide failure does not break
        // the SetUIData that called it.
        if (datas == null) return;
        try
        {
            if (UserGuideManager.NeedUserGuide_ViewUI())
            {
                // The overlay is loaded by name onto the normal UI canvas and activated before the
                // guide step "GoToPaintHouseType6" is pointed at the drawing button.
                GameObject explainUI = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
                explainUI.SetActive(true);

                UserGuideManager.instance.DisplayGuideUi("GoToPaintHouseType6", datas.drawingHouseTypeButton.transform);

            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
    /// <summary>
    /// 搜索样板间显示进入装修的引导信息
    /// </summary>
    void DisplayUserGuide_Decoration()
    {
        // Follows the same guard and catch-and-log pattern as the paint guide, but targets the
        // decoration button's RectTransform with the step "PaintedHouse3D7".
        if (datas == null) return;
        try
        {
            if (UserGuideManager.NeedUserGuide_ViewUI())
            {
                GameObject explainUI = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
                explainUI.SetActive(true);

                UserGuideManager.instance.DisplayGuideUi("PaintedHouse3D7", datas.DecorationButton.transform.GetComponent<RectTransform>());

            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
    #endregion

}
