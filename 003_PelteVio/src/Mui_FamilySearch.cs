/*
 * Fills a house detail panel from either a sample-house record or a house-type record, and binds a
 * scrolling list of search results to their item data. Both detail overloads build a breadcrumb of
 * up to three buttons, copy address, room pattern and area text, and start an image load; they
 * differ in whether the style list, price and buy button or the drawing and 3D decoration buttons
 * are shown. The list side relies on controlitemMove: once its item views exist in _transDict, the
 * array-based SetUIData methods copy data onto each view by the view's index and rebuild dicts,
 * which maps row positions to item data for later clicks and lookups. tempArray keeps the last
 * array given to SetUIData(array, flag), so GetIndexData can toggle one item and redraw. Clicks
 * are passed on as PelteVio events (DisplayInfo, Favor, GoToShop), and item images arrive through
 * the LoadImage coroutine.
 */
using UnityEngine;
using System.Collections;
using MaterialUI;
using ElraNix;
using PelteVio;
using System.Collections.Generic;
using UnityEngine.UI;
using TorlaDex.Components.Complex;
using TorlaDex;
using NorreVia.EventSystems;

public class Mui_FamilySearch : MonoBehaviour
{
    private string url = "D:\\Sprite";
    /// <summary>
    /// Detail panel that every detail SetUIData overload writes into; when the Inspector leaves it
    /// empty it is looked up among the children, either in Start or at the top of those overloads.
    /// </summary>
    public Mui_SearchDataInfo_Panel datas;
    public UIDataSearchHourceType houseTypeDatas;
    public UIDataSearchSampleHouse sampleHouseDatas;
    /// <summary>
    /// List controller that owns the item views in _transDict; setting itemCount and calling
    /// Init(Change, count) decides how many rows exist and hands it the Change callback that binds
    /// a view to a row index.
    /// </summary>
    public mui_sidebar_left_mall_Valrilix controlitemMove;
    /// <summary>
    /// Row position to item data; the array-based SetUIData methods clear and rebuild it, and
    /// OnChildClicked and the getters read from it.
    /// </summary>
    public Dictionary<int, UIDataFamilySearchItem> dicts = new Dictionary<int, UIDataFamilySearchItem>();


    /// <summary>
    /// Last array passed to SetUIData(array, flag), kept so GetIndexData can flip one entry's
    /// collect flag and redraw from the same data.
    /// </summary>
    private UIDataFamilySearchItem[] tempArray;
    #region 标准化按钮的点击event事件
    /// <summary>
    /// These three events are raised only through the matching On... methods near the end of the
    /// class, each carrying the row index in a GalbevelUIItemViewEventArgs.
    /// </summary>
    [HideInInspector]
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemCollectButtonClickEvent;
    [HideInInspector]
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemMouseEnterEvent;
    [HideInInspector]
    public event System.EventHandler<GalbevelUIItemViewEventArgs> OnFamilySearchItemMouseExitEvent;
    #endregion
    /// <summary>
    /// Fills the panel for a sample house. The seven branches below pick which breadcrumb buttons
    /// show, based on which of searchFamilyType, familyTypeName and stype are null. A visible part
    /// that has another visible part after it gets a " &gt; " suffix. For example searchFamilyType
    /// "A", familyTypeName null and stype "B" show "A &gt; " and "B", with the middle button
    /// hidden. The method then sets address, room pattern, style list, image, soft-decoration price
    /// and the buy button.
    /// </summary>
    public void SetUIData(UIDataSearchSampleHouse _SampleHouseData)
    {
        Debug.Log("=====================设置UI数据");
        // If the Inspector field is empty, the children are searched; a failed search is only
        // logged and execution carries on.
        if (datas == null)
        {
            datas = this.GetComponentInChildren<Mui_SearchDataInfo_Panel>();
        }
        if (datas == null)
        {
            Debug.LogError("datas is null, can not find Mui_SearchDataInfo_Panel Component!");
        }

        #region 户型搜索按钮部分逻辑代码

        // 判断是选择户型搜索 并且 没有按户型查询，也没有风格查询
        if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            // When only the search type is present nothing follows it, so no separator is added.
            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType;

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是按户型查询，没有进行搜索查询，也没有风格查询
        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName;

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是按风格查询，没有进行搜索查询，也没有户型查询
        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        
        }
        // 如果是选择户型搜索 并且 按轩式查询，没有进行风格查询
        else if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.gameObject.SetActive(true);


            // The family type name follows the search type here, so the search type gets the " > "
            // separator and the name, being last, gets none.
            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName;

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是选择户型搜素，没有进行户型搜索，就进行风格查询
        else if (_SampleHouseData.searchFamilyType != null && _SampleHouseData.familyTypeName == null && _SampleHouseData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }
        //如果是按户型查询，又进行风格查询
        else if (_SampleHouseData.searchFamilyType == null && _SampleHouseData.familyTypeName != null && _SampleHouseData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.styleNameButton.gameObject.SetActive(true);

            // The style follows the family type name, so the name carries the separator.
            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName + " > ";

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }
        // 如果户型搜索，又按户型查询，又进行风格查询
        else
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.styleNameButton.gameObject.SetActive(true);

            // Reached when none of the six patterns above match, which includes all three parts
            // being set; every button is shown and the first two carry separators.
            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.searchFamilyType + " > ";

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.familyTypeName + " > ";

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _SampleHouseData.stype;
        }
        #endregion

        // Province, city and country are joined with no separator between them.
        datas.region.text = _SampleHouseData.region_province + _SampleHouseData.region_city + _SampleHouseData.region_country;
        datas.aress.text = _SampleHouseData.aress;

        // Room pattern reads bedrooms 室, living rooms 厅, kitchens 厨, toilets 卫, with each count
        // first passed through DigitalcaseconversionTool.UpperWord.
        datas.bedRoom.text = DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_bedroom) + "室" + DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_livingroom) + "厅"+DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_kitchen) + "厨" + DigitalcaseconversionTool.UpperWord(_SampleHouseData.pattern_toilet) + "卫";
        datas.buildingArea.text = _SampleHouseData.buildingArea;


        datas.insideSpace.text = _SampleHouseData.insideSpace;



        ((RectTransform)datas.style.transform.parent).gameObject.SetActive(true);
        // Cleared first because the loop below appends to this text; without it, styles from the
        // previously shown record would stay in front.
        datas.style.text = null;
        // 把风格的子标题赋值
        datas.styleTitle.text = _SampleHouseData.styleTitle;
        if (_SampleHouseData.styles != null)
        {
            for (int i = 0; i < _SampleHouseData.styles.Length; i++)
            {
                // Each style is followed by two spaces, so the text ends with a trailing double
                // space; a null styles array leaves the label empty.
                datas.style.text += _SampleHouseData.styles[i] + "  ";
            }
        }
        datas.descriptionOfDesign.text = _SampleHouseData.specification_design;
        // The record's image goes into the background through an ImageLoader taken from imageBg.
        ImageLoader imageLoader = datas.imageBg.GetAddComponent<ImageLoader>();

        imageLoader.loadImage(_SampleHouseData.imageURL);

        //------------------------------------新加入逻辑
        if (string.IsNullOrEmpty(_SampleHouseData.softdecoration_totalprice))
        {
            // A null or empty price hides the whole price panel.
            datas.softdecoration_totalpricePanel.gameObject.SetActive(false);
        }
        else
        {
            datas.softdecoration_totalpricePanel.gameObject.SetActive(true);
            float a = 0f;
            // Text that doesn't parse as a float is shown unchanged; parsed values above 10000 are
            // shown in units of 10000 with 万元, and anything else as a plain number with 元.
            if (float.TryParse(_SampleHouseData.softdecoration_totalprice, out a))
            {
                if (a > 10000f)
                {
                    // Example: 125000 gives 12.5, which "####.####" formats as "12.5"; 200000
                    // gives 20, formatted as "20" because the # placeholders drop trailing zeros
                    // and the unused decimal point; at most four decimals are kept.
                    float wan = (a / 10000f);
                    string format = wan.ToString("####.####");
                    datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = format + "万元";
                }
                else
                {
                    // Exactly 10000 is not greater than 10000, so it lands here and shows as
                    // "10000元".
                    datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = a.ToString() + "元";
                }
            }
            else
            {
                datas.softdecoration_totalpricePanel.transform.FindChild("BuildingareaText").GetComponent<Text>().text = _SampleHouseData.softdecoration_totalprice;
            }

        }

        //------------------------------------新加入逻辑

        // 通用的逻辑
        {
            datas.buyButton.gameObject.SetActive(true);

            // A sample house has no drawing action, so the drawing button is hidden and its
            // listeners removed.
            datas.drawingHouseTypeButton.gameObject.SetActive(false);
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "进入设计";
            datas.DecorationButton.onClick.AddListener(delegate() { Debug.Log("点击的样板间的  进入设计的按钮"); });

            // Listeners are cleared before adding, so OnClickedBuyButton stays attached once
            // however often the panel is refilled.
            datas.buyButton.onClick.RemoveAllListeners();
            datas.buyButton.onClick.AddListener(OnClickedBuyButton);
        }
    }

    public void OnClickedBuyButton()
    {
        Debug.Log("点击了购买按钮");

        // Sends the GoToShop event through PelteVio with a null payload; this class does no
        // navigation itself.
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.SearchSampleHouse_GoToShop, null);
    }



    /// <summary>
    /// Fills the panel for a house type. Breadcrumb, address, areas and room pattern follow the
    /// same rules as the sample-house overload. The style list, price panel and buy button are
    /// hidden. The drawing and 3D decoration buttons are then set up according to hasHouse2dJson.
    /// </summary>
    public void SetUIData(UIDataSearchHourceType _houseTypeData)
    {
        if (datas == null)
        {
            datas = this.GetComponentInChildren<Mui_SearchDataInfo_Panel>();
        }
        if (datas == null)
        {
            Debug.LogError("datas is null, can not find Mui_SearchDataInfo_Panel Component!");
        }

        #region 户型搜索按钮部分逻辑代码

        // 判断是选择户型搜索 并且 没有按户型查询，也没有风格查询
        if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName == null && _houseTypeData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType;

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是按户型查询，没有进行搜索查询，也没有风格查询
        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName != null && _houseTypeData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName;

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是按风格查询，没有进行搜索查询，也没有户型查询
        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName == null && _houseTypeData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;

        }
        // 如果是选择户型搜索 并且 按轩式查询，没有进行风格查询
        else if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName != null && _houseTypeData.stype == null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.gameObject.SetActive(true);


            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName;

            datas.styleNameButton.gameObject.SetActive(false);
        }
        // 如果是选择户型搜素，没有进行户型搜索，就进行风格查询
        else if (_houseTypeData.searchFamilyType != null && _houseTypeData.familyTypeName == null && _houseTypeData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";

            datas.familyTypeNameButton.gameObject.SetActive(false);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;
        }
        //如果是按户型查询，又进行风格查询
        else if (_houseTypeData.searchFamilyType == null && _houseTypeData.familyTypeName != null && _houseTypeData.stype != null)
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(false);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName + " > ";

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;
        }
        // 如果户型搜索，又按户型查询，又进行风格查询
        else
        {
            //赋值UI

            datas.searchHouseButton.gameObject.SetActive(true);

            datas.familyTypeNameButton.gameObject.SetActive(true);

            datas.styleNameButton.gameObject.SetActive(true);

            datas.searchHouseButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.searchFamilyType + " > ";

            datas.familyTypeNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.familyTypeName + " > ";

            datas.styleNameButton.transform.FindChild("Text").GetComponent<Text>().text = _houseTypeData.stype;
        }
        #endregion

        // Only the style subtitle is set here; the style list's parent is hidden further down.
        datas.styleTitle.text = _houseTypeData.styleTitle; //把风格的子节目赋值


        datas.region.text = _houseTypeData.region_province + _houseTypeData.region_city + _houseTypeData.region_country;
        datas.aress.text = _houseTypeData.aress;

        datas.buildingArea.text = _houseTypeData.buildingArea;
        datas.insideSpace.text = _houseTypeData.insideSpace;


        datas.bedRoom.text = DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_bedroom)+"室" + DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_livingroom) +"厅"+DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_kitchen)+"厨"+DigitalcaseconversionTool.UpperWord(_houseTypeData.pattern_toilet)+ "卫";

        // 处理 是否显示 已画户型

        if (_houseTypeData.hasPaintHouseData)
        {
        }
        else
        {
            // The painting user guide is shown only for house types whose hasPaintHouseData is
            // false.
            DisplayUserGuide_Paint();
        }



        datas.descriptionOfDesign.text = _houseTypeData.specification_design;

        ((RectTransform)datas.style.transform.parent).gameObject.SetActive(false);
        ImageLoader imageLoader = datas.imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(_houseTypeData.imageURL);


        // A house type never shows a soft-decoration price.
        datas.softdecoration_totalpricePanel.gameObject.SetActive(false);

        datas.buyButton.gameObject.SetActive(false);
        datas.drawingHouseTypeButton.gameObject.SetActive(true);

        datas.DecorationButton.gameObject.SetActive(true);

        // Without 2D house JSON, the drawing button reads 去画户型 and the decoration button turns
        // black with all listeners removed. With it, the drawing button reads 修改户型 and the
        // decoration button turns #60910A and gets a click handler.
        if (!_houseTypeData.hasHouse2dJson)
        {
            // Clearing before AddListener keeps OnClick_DrawingHouseTypeButton from being attached
            // more than once across refills.
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();
            datas.drawingHouseTypeButton.transform.FindChild("Text").GetComponent<Text>().text = "去画户型";
            datas.drawingHouseTypeButton.onClick.AddListener(datas.OnClick_DrawingHouseTypeButton);
            Color mColor;
            // The parse result is ignored; the literal is a valid HTML colour, so mColor is set
            // either way.
            ColorUtility.TryParseHtmlString("#000000", out mColor);
            datas.DecorationButton.GetComponent<Image>().color = mColor;
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "3D装修";
            datas.DecorationButton.onClick.RemoveAllListeners();
        }
        else
        {
            datas.drawingHouseTypeButton.onClick.RemoveAllListeners();
            datas.drawingHouseTypeButton.transform.FindChild("Text").GetComponent<Text>().text = "修改户型";
            datas.drawingHouseTypeButton.onClick.AddListener(datas.OnClick_DrawingHouseTypeButton);
            Color mColor;
            ColorUtility.TryParseHtmlString("#60910A", out mColor);
            datas.DecorationButton.GetComponent<Image>().color = mColor;
            datas.DecorationButton.transform.FindChild("Text").GetComponent<Text>().text = "3D装修";
            datas.DecorationButton.onClick.AddListener(delegate() { Debug.Log("点击了3D装修的按钮"); });
        }
    }

    public UIDataSearchHourceType GetUIHourceTypeData()
    {
        UIDataSearchHourceType _houseTypeData = new UIDataSearchHourceType();


        return _houseTypeData;
    }

    public UIDataSearchSampleHouse GetUISampleHouseData()
    {
        UIDataSearchSampleHouse _SampleHouseData = new UIDataSearchSampleHouse();

        return _SampleHouseData;
    }
    // Use this for initialization
    void Start()
    {
        // Start runs once per component, so the three breadcrumb click handlers are subscribed
        // only here.
        if (datas == null)
        {
            datas = this.GetComponentInChildren<Mui_SearchDataInfo_Panel>();
        }

        datas.GetComponent<Mui_SearchDataInfo_Panel>().OnClickedSearchHouseButtonEvent += Mui_FamilySearch_OnClickedSearchHouseButtonEvent;
        datas.GetComponent<Mui_SearchDataInfo_Panel>().onClickedFamilyTypeNameButtonEvent += Mui_FamilySearch_onClickedFamilyTypeNameButtonEvent;
        datas.GetComponent<Mui_SearchDataInfo_Panel>().OnClickedStyleNameButtonEvent += Mui_FamilySearch_OnClickedStyleNameButtonEvent;
    }

    /// <summary>
    /// Each of the three breadcrumb handlers only writes a log line.
    /// </summary>
    void Mui_FamilySearch_OnClickedStyleNameButtonEvent()
    {
        Debug.Log("点击了风格名称的按钮");
    }

    void Mui_FamilySearch_onClickedFamilyTypeNameButtonEvent()
    {
        Debug.Log("点击了户型名字的按钮");
    }

    void Mui_FamilySearch_OnClickedSearchHouseButtonEvent()
    {
        Debug.Log("点击了户型搜索的按钮");
    }

    /// <summary>
    /// 点击显示信息
    /// </summary>
    /// <param name="index"></param>
    public void OnChildClicked(int index)
    {

        // Reads dicts with the indexer, so index must already be a key; GetUIData returns null for
        // a missing key instead.
        OnClickDisplayInfo(dicts[index]);

        Debug.Log("OnChildClicked  =" + dicts[index].imageURL);
    }
    /// <summary>
    /// 收藏按钮响应
    /// </summary>
    public void Item_OnClickItemFavoButtonEvent(object sender, UnityEventArgs<UIDataFamilySearchItem> e)
    {
        // OnClickFavorButton flips isCollect and sends the Favor event before this log line runs.
        OnClickFavorButton(e.EventData);
        Debug.Log("改变了收藏按钮的状态  " + e.EventData.index);
    }
    void item_OnClickItemButtonEvent(object sender, UnityEventArgs<UIDataFamilySearchItem> e)
    {
        // Passes a row click on as a DisplayInfo event carrying that row's data.
        Debug.Log(e.EventData.index);
        OnClickDisplayInfo(e.EventData);
    }
    public void Change(Transform trans, int index)
    {
        // Callback handed to controlitemMove.Init; it binds a view to a row index through the
        // view's ScrollrectItem.
        trans.GetComponent<ScrollrectItem>().Init(index);
    }
    /// <summary>
    /// 获取UiData数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public UIDataFamilySearchItem GetUIData(int index)
    {
        // The ContainsKey check returns null for an unknown row instead of throwing.
        if (dicts.ContainsKey(index))
        {
            return dicts[index];
        }
        return null;
    }
    /// <summary>
    /// 设置UIData,并初始化
    /// </summary>
    /// <param name="addDatas"></param>
    public IEnumerator SetUIDataThread(UIDataFamilySearchItem[] addDatas)
    {
        // The list controller is sized and initialised first, so _transDict holds views by the
        // time SetAllUIDataThread reads them.
        controlitemMove.itemCount = addDatas.Length;
        controlitemMove.Init(Change, controlitemMove.itemCount);

        if (addDatas == null)
        {
            Debug.LogError("Mui_FamiliySearch.SetUIData addDatas is null!");
            yield break;
        }
        if (addDatas.Length == 0)
        {
            Debug.LogError("Mui_FamiliySearch.SetUIData addDatas.length is 0!");
            yield break;
        }

        // Waits until every view's image load, run one after another, has finished before dicts is
        // rebuilt.
        yield return StartCoroutine(SetAllUIDataThread(addDatas));
        dicts.Clear();
        for (int i = 0; i < addDatas.Length; i++)
        {
            if (i == 0)
            {
                // Only the first row is marked clickable.
                addDatas[0].isCanClicked = true;
            }
            // Only collected rows that currently have a view get their collect button forced on
            // with the collected image; other views keep their current state.
            if (addDatas[i].isCollect && controlitemMove._transDict.ContainsKey(i))
            {
                Transform _obj = controlitemMove._transDict[i].transform.FindChild("CollectButton");
                if (_obj != null)
                {
                    _obj.gameObject.SetActive(true);
                    _obj.transform.FindChild("CancleCollect").gameObject.SetActive(false);
                    _obj.transform.FindChild("CollectImage").gameObject.SetActive(true);
                }
            }
            // dicts was cleared above and i is unique per pass, so Add never meets a duplicate
            // key.
            dicts.Add(i, addDatas[i]);
        }
        yield return null;
    }

    public void GetIndexData(int index)
    {
        // Flips the collect flag of one stored item and redraws with flag false, which skips
        // re-initialising the list and doesn't mark row 0 clickable again; with no stored array,
        // the redraw only logs the null-array error.
        if (tempArray != null && tempArray[index] != null)
        {
            tempArray[index].isCollect = !tempArray[index].isCollect;
        }
        SetUIData(tempArray, false);
    }
    /// <summary>
    /// 在创建Scroll时候使用
    /// </summary>
    /// <param name="addDatas"></param>
    /// <param name="flag">根据是否是detroy后使用此方法，或者是第一个数据（更随其后有一个点击事件）flag=false</param>
    public void SetUIData(UIDataFamilySearchItem[] addDatas, bool flag)
    {
        // Stored before validation, so even a null or empty array replaces the one GetIndexData
        // works on.
        tempArray = addDatas;
        // flag true rebuilds the list controller with the new row count; false reuses the existing
        // views, as when only an item's state changed.
        if (flag)
        {
            controlitemMove.itemCount = addDatas.Length;
            controlitemMove.Init(Change, controlitemMove.itemCount);
        }

        if (addDatas == null)
        {
            Debug.LogError("Mui_FamiliySearch.SetUIData addDatas is null!");
            return;
        }
        if (addDatas.Length == 0)
        {
            Debug.LogError("Mui_FamiliySearch.SetUIData addDatas.length is 0!");
            return;
        }

        // Binds data to the existing views right away; their images still load in separate
        // coroutines.
        SetAllUIData(addDatas);
        dicts.Clear();
        for (int i = 0; i < addDatas.Length; i++)
        {
            // Row 0 becomes clickable only on a full rebuild.
            if (i == 0 && flag)
            {
                addDatas[0].isCanClicked = true;
            }
            if (addDatas[i].isCollect && controlitemMove._transDict.ContainsKey(i))
            {
                Transform _obj = controlitemMove._transDict[i].transform.FindChild("CollectButton");
                if (_obj != null)
                {
                    _obj.gameObject.SetActive(true);
                    _obj.transform.FindChild("CancleCollect").gameObject.SetActive(false);
                    _obj.transform.FindChild("CollectImage").gameObject.SetActive(true);
                }
            }
            dicts.Add(i, addDatas[i]);
        }
    }

    /// <summary>
    /// For each live view, takes the data at the view's own index, copies collect state, type and
    /// house id, and loads the image, waiting for each load before moving to the next view. Unlike
    /// SetAllUIData, it writes the view's index back into the data.
    /// </summary>
    public IEnumerator SetAllUIDataThread(UIDataFamilySearchItem[] _itemData)
    {
        foreach (var item in controlitemMove._transDict)
        {

            ScrollrectItem view = item.Value.GetComponent<ScrollrectItem>();
            // view.index must lie within _itemData's bounds, because the array is indexed without
            // a check.
            UIDataFamilySearchItem data = _itemData[view.index];
            view.isCollect = data.isCollect;
            data.index = view.index;
            view.type = data.type;
            // Stops any earlier load on this image, so an older, slower request can't replace the
            // new picture.
            view.image.StopAllCoroutines();
            yield return view.image.StartCoroutine(LoadImage(view.image, view.defaultimage, data.imageURL));
            view.house_id = data.house_id;
        }

        yield return null;
    }

    /// <summary>
    /// Same binding as SetAllUIDataThread, but it starts every image load at once without waiting,
    /// and copies data.index into the view rather than the other way round.
    /// </summary>
    public void SetAllUIData(UIDataFamilySearchItem[] _itemData)
    {
        foreach (var item in controlitemMove._transDict)
        {

            ScrollrectItem view = item.Value.GetComponent<ScrollrectItem>();
            UIDataFamilySearchItem data = _itemData[view.index];
            Debug.Log("Set AllUIDATA. data.isCollect is: " + data.isCollect);
            view.isCollect = data.isCollect;
            view.index = data.index;
            view.type = data.type;
            view.image.StopAllCoroutines();
            view.image.StartCoroutine(LoadImage(view.image, view.defaultimage, data.imageURL));
            view.house_id = data.house_id;
        }
    }


    //刷新家居搜索扇面的UI事件
    public void Refresh_FamilySearch_UI()
    {
    }

    /// <summary>
    /// 清除UIData
    /// </summary>
    public void ClearUIData()
    {
        // Only empties the row map; views and tempArray are left as they are.
        dicts.Clear();
    }

    /// <summary>
    /// 家居搜索结果-Item数据
    /// </summary>
    /// <param name="index"></param>
    /// <param name="datas"></param>
    public void SetUIData_FamilySearchItemData(int index, UIDataFamilySearchItem datas)
    {
        // Adds or overwrites, so setting the same index twice keeps the latest data.
        if (!dicts.ContainsKey(index))
        {
            dicts.Add(index, datas);
        }
        else
        {
            dicts[index] = datas;
        }
    }
    /// <summary>
    /// 家居搜索结果-Item数据
    /// </summary>
    /// <param name="index"></param>
    public UIDataFamilySearchItem GetUIData_FamilySearchItemData(int index)
    {

        // Returns null for an index that was never set or was removed by ClearUIData.
        if (!dicts.ContainsKey(index))
        {
            return null;
        }
        else
        {
            return dicts[index];
        }
    }


    /// <summary>
    /// 点击使用Selcted方法
    /// </summary>
    /// <param name="_item"></param>
    public void OnClickDisplayInfo(UIDataFamilySearchItem _item)
    {
        Debug.Log("OnClickDisplayInfo:Image:  " + _item.imageURL);
        // Whatever listens for SearchSampleHouse_DisplayInfo shows the item; this method only
        // sends it as the payload.
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.SearchSampleHouse_DisplayInfo, _item);
    }
    /// <summary>
    /// 点击进行收藏
    /// </summary>
    /// <param name="_item"></param>
    public void OnClickFavorButton(UIDataFamilySearchItem _item)
    {
        Debug.Log("_item.isCollect: " + _item.isCollect);
        // The flag is flipped before sending, so listeners get the item's new collect state.
        _item.isCollect = !_item.isCollect;
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.SearchSampleHouse_Favor, _item);
    }

    public void OnFamilySearchItemCollectButtonClick(int index)
    {
        // Raised only when there are subscribers; the null check skips invoking an empty event.
        if (OnFamilySearchItemCollectButtonClickEvent != null)
        {
            OnFamilySearchItemCollectButtonClickEvent(this, new GalbevelUIItemViewEventArgs(index));
        }
    }

    public void OnFamilySearchItemMouseEnter(int index)
    {
        // Hover enter and exit use the same pattern and pass the row index.
        if (OnFamilySearchItemMouseEnterEvent != null)
        {
            OnFamilySearchItemMouseEnterEvent(this, new GalbevelUIItemViewEventArgs(index));
        }
    }

    public void OnFamilySearchItemMouseExit(int index)
    {
        if (OnFamilySearchItemMouseExitEvent != null)
        {
            OnFamilySearchItemMouseExitEvent(this, new GalbevelUIItemViewEventArgs(index));
        }
    }


    IEnumerator LoadImage(Image image, Image defaultimage, string image_URL)
    {
        WWW www = new WWW(image_URL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error + "load image url : " + image_URL);
            defaultimage.gameObject.SetActive(true);
            yield break;
        }
        else if (www.isDone)
        {
            defaultimage.gameObject.SetActive(false);
            var tempTexture = www.texture;
            // Vector2.one * .5f puts the pivot at (0.5, 0.5), the centre of the sprite.
            var tempSprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), Vector2.one * .5f);

            image.sprite = tempSprite;
            // Renaming the image's GameObject to the URL makes the loaded source visible in the
            // hierarchy.
            image.name = image_URL;
            image.overrideSprite = tempSprite;
        }
    }







    /// <summary>
    /// When UserGuideManager reports that the view guide is needed, loads the guide parent UI onto
    /// the normal canvas and points the guide step at the drawing button. Any exception is logged
    /// and swallowed, so a guide failure doesn't stop the panel from being filled.
    /// </summary>
    private void DisplayUserGuide_Paint()
    {
        if (datas == null) { return; }
        try
        {
            if (UserGuideManager.NeedUserGuide_ViewUI())
            {
                GameObject obj = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
                obj.SetActive(true);
                UserGuideManager.instance.DisplayGuideUi("GoToPaintHouseType6", datas.drawingHouseTypeButton.transform);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Same pattern as DisplayUserGuide_Paint, but the guide step is anchored on the decoration
    /// button's RectTransform.
    /// </summary>
    private void DisplayUserGuide_Decoration()
    {
        if (datas == null) { return; }
        try
        {
            if (UserGuideManager.NeedUserGuide_ViewUI())
            {
                GameObject obj = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
                obj.SetActive(true);
                UserGuideManager.instance.DisplayGuideUi("PaintedHouse3D7", datas.DecorationButton.transform.GetComponent<RectTransform>());
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
}
