/*
 * Shows details for a floor plan (type 2) or a sample house (type 3) in a search panel, and starts
 * the paint, design or shopping flows from it. InitdataWithHouseId runs a coroutine that loads a
 * floor plan, shows it, then queries up to 100 sample houses built from it and fills a list whose
 * first entry is the plan itself. Choosing a list entry raises an event handled by
 * DisplayHouseInfo, which fetches that item, converts it through ConversionData into UI data and
 * sets up the decoration button. Refresh repeats this for the stored id. HouseType, house2djson,
 * house2djsonplus and houseSample carry the last selection to the scene-change and shopping
 * handlers.
 */
using UnityEngine;
using System.Collections;
using MelviVex;
using System;
using MelviVex._jsonData;
using MelviVex._jsonData.Extension;
using MaterialUI;


public class MCtrlSearchSampleFromHouse : MonoBehaviour {

    /// <summary>
    /// Result of the sample-house query in the coroutine; each element becomes one list entry after
    /// the floor-plan entry.
    /// </summary>
    JsonSampleHouse[] m_szQuerJsonSampleHouses = null;
    /// <summary>
    /// Floor plan loaded by the coroutine. It supplies the plan half of every sample-house
    /// conversion and is handed to the paint scene loader. DisplayHouseInfo and Refresh fetch their
    /// own plans into locals and leave this field unchanged.
    /// </summary>
    JsonHouseType m_pJsonHouseType = null;
    MelviVex.RequestState state;

    Mui_FamilySearch m_pUIFamilySearchPanle;

    Mui_SearchDataInfo_Panel m_pUIHouseDataInfo;


    /// <summary>
    /// 2 selects floor-plan handling and 3 sample-house handling, matching the type written by the
    /// list-entry conversions. Refresh and GotoDesignHouseScene branch on it.
    /// </summary>
    int HouseType = 2;    //选择的类型

    /// <summary>
    /// The 2D json feeds both the paint scene and, for type 2, the design scene. The 3D json is
    /// loaded into the design scene for type 3.
    /// </summary>
    string   house2djson = null;       //户型2dJson
    string  house2djsonplus = null;   //样板间3djson

    int m_nHouseType;
    string m_sHouseId;
    /// <summary>
    /// Sample house last shown by DisplayHouseInfo; GotoShop reads its house_json and id.
    /// </summary>
    JsonSampleHouse houseSample = null;

    /// <summary>
    /// 显示户型信息
    /// </summary>
    /// <param name="_obj">该参数为选择户型数据实体</param>
    void DisplayHouseInfo(object _obj)
    {
        // The payload must be a UIDataFamilySearchItem. Type and id are stored before any fetch,
        // so Refresh reloads this item even if the fetch below fails.
        UIDataFamilySearchItem _data = (UIDataFamilySearchItem)_obj;
        HouseType = _data.type;
        m_sHouseId = _data.house_id;
        if (m_pUIFamilySearchPanle == null)
        {
            m_pUIFamilySearchPanle = this.GetComponent<Mui_FamilySearch>();
        }

        //赋值
        if (m_pUIFamilySearchPanle == null)
        {
            Debug.LogError("获取组件失败");
            return;
        }
        // The two type checks are independent. A type other than 2 or 3 only updates HouseType and
        // m_sHouseId and leaves the panel unchanged.
        if (_data.type == 2) //户型数据
        {
            Debug.Log("显示户型信息！");
            UIDataSearchHourceType UIdata = new UIDataSearchHourceType();
            JsonHouseType _house = MelviVex.AutoInterface.GetHouseTypeInfo(_data.house_id);
            if (_house != null)
            {
                house2djson = _house.house_2Djson;
            }
            else
            { 
                house2djson = null; 
                Debug.LogError("error: 户型数据 is NULL");
                return;
            }
            // ConversionData reads fields of _house without a null check, so a failed fetch returns
            // above.
            ConversionData(_house, UIdata);
            m_pUIFamilySearchPanle.SetUIData(UIdata);
            //获取户型详情
            SetDecorationButton(_house);
        }
        if (_data.type == 3)//样板间信息
        {
            Debug.Log("显示样板间信息！");
            UIDataSearchSampleHouse UIdata = new UIDataSearchSampleHouse();
            //获取样板间信息
            houseSample = MelviVex.AutoInterface.GetSampleHouseInfo(_data.house_id);
            if (houseSample != null)
            {
                house2djsonplus = houseSample.samplehouse_3DJson;
            }
            else
            {
                Debug.LogError("error:样板间数据 is NULL");
                return;
            }
            //transform data
            ConversionData(m_pJsonHouseType, houseSample, UIdata);
            m_pUIFamilySearchPanle.SetUIData(UIdata);
            SetDecorationButton(m_pJsonHouseType, houseSample);
        }
    }


    /// <summary>
    /// Registered with GalbevelRefreshManager only while enabled. It re-fetches the item chosen
    /// last, using the stored HouseType and m_sHouseId.
    /// </summary>
    void Refresh()
    { 
        Debug.Log("刷新样板间数据信息");
        if (m_pUIFamilySearchPanle == null)
        {
            m_pUIFamilySearchPanle = this.GetComponent<Mui_FamilySearch>();
        }

        //赋值
        if (m_pUIFamilySearchPanle == null)
        {
            Debug.LogError("获取组件失败");
            return;
        }
        if (HouseType == 2) //户型数据
        {
            UIDataSearchHourceType UIdata = new UIDataSearchHourceType();
            JsonHouseType _house = MelviVex.AutoInterface.GetHouseTypeInfo(m_sHouseId);
            if (_house != null)
            {
                house2djson = _house.house_2Djson;
            }
            else 
            {
                house2djson = null; 
            }
            ConversionData(_house, UIdata);
            m_pUIFamilySearchPanle.SetUIData(UIdata);
            //获取户型详情
            SetDecorationButton(_house);
        }
        if (HouseType == 3)//样板间信息
        {
            UIDataSearchSampleHouse UIdata = new UIDataSearchSampleHouse();
            //获取样板间信息
            JsonSampleHouse houseSample = MelviVex.AutoInterface.GetSampleHouseInfo(m_sHouseId);
            if (houseSample == null)
            {
                Debug.LogError("error:样板间数据 is NULL");
                house2djsonplus = null;
                return;
            }
            else
            {
                house2djsonplus = houseSample.samplehouse_3DJson;
            }
            // The source plan is fetched only to update house2djson for the paint and design
            // scenes. The UI conversion below still uses m_pJsonHouseType.
            JsonHouseType _house = MelviVex.AutoInterface.GetHouseTypeInfo(houseSample.from_id);
            if (_house == null)
            {
                Debug.LogError("error: 户型数据 is NULL");
                house2djson = null;
            }
            else
            {
                house2djson = _house.house_2Djson;
            }
            //transform data
            ConversionData(m_pJsonHouseType, houseSample, UIdata);
            m_pUIFamilySearchPanle.SetUIData(UIdata);
            //获取户型详情
            SetDecorationButton(m_pJsonHouseType, houseSample);
        }
    }

    /// <summary>
    /// Sends a list item's isCollect value to the server call for its type, 2 or 3. Without the
    /// panel component nothing is sent.
    /// </summary>
    void ChangeFavorState(object _obj)
    {
        UIDataFamilySearchItem _data = (UIDataFamilySearchItem)_obj;
        if (m_pUIFamilySearchPanle == null)
        {
            m_pUIFamilySearchPanle = this.GetComponent<Mui_FamilySearch>();
        }

        //赋值
        if (m_pUIFamilySearchPanle == null)
        {
            return;
        }
        Debug.Log("收藏状态更新： " + _data.toString());

//////////////////提交服务器更新收藏状态
        if (_data.type == 2)
        {
            MelviVex.AutoInterface.SetHouseFavorState(_data.house_id, _data.isCollect);
        }
        else if (_data.type == 3)
        { 
            MelviVex.AutoInterface.SetSampleHouseFavoriteState(_data.house_id, _data.isCollect);
        }
    }

    /// <summary>
    /// Starts one-click ordering of every product instance in the current sample house's design
    /// json. A missing sample house, empty json, or null or empty product list each show the same
    /// prompt for 2 seconds. A parsing exception is only logged, with no prompt.
    /// </summary>
    void GotoShop(object _obj)
    {
        if (this.houseSample == null)
        {
            GalbeZo.Api.PromptBoxView_Show("该样板间不含有可购买的产品！",2f);
            return;
        }

        if (!string.IsNullOrEmpty(this.houseSample.house_json))
        {

            try
            {
                ElraNix.DataNotConfuser.HouseDesignContent house_design_content = ElraNix.HouseDesignManager.StaticGetHouseDesignContent(this.houseSample.house_json);
                if (house_design_content.productinstancelist == null)
                {
                    GalbeZo.Api.PromptBoxView_Show("该样板间不含有可购买的产品！", 2f);
                    return;
                }
                if (house_design_content.productinstancelist.Count == 0)
                {
                    GalbeZo.Api.PromptBoxView_Show("该样板间不含有可购买的产品！", 2f);
                    return;
                }

                //一键购物
                StartCoroutine(ElraNix.APIConnection.instance.OneKeyOrderWithProductInstanceList(house_design_content.productinstancelist, houseSample.id));
            }
            catch (Exception x)
            {
                Debug.LogError(x.ToString());
            }
        }
        else
        {
            GalbeZo.Api.PromptBoxView_Show("该样板间不含有可购买的产品！", 2f);
            return;
        }
    }

    public void Start()
    {
        InitPaintBtnListener();//需要在Init之前先初始化监听
        m_pUIFamilySearchPanle = this.GetComponent<Mui_FamilySearch>();

        //注册消息建筑户型界面显示隐藏消息
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.ChangeViewMode, OnInterfaceModeChange);
        // These subscriptions, like the view-mode one, last from Start to OnDestroy rather than
        // OnEnable to OnDisable. The view-mode one needs this because OnInterfaceModeChange must
        // be able to reactivate this inactive object.
        PelteVio.PelteVio.RegisterEvent("UseGuide_GotoPaintHouseSceneBySearchSampleHouse", UserGuide_GotoPaint);
        PelteVio.PelteVio.RegisterEvent("UseGuide_GotoDesignSceneBySearchSampleHouse", UserGuide_GotoDecoration);
    }

    /// <summary>
    /// Removes exactly what OnEnable added, so a hidden panel ignores selection, favorite, shop and
    /// refresh requests.
    /// </summary>
    public void OnDisable()
    {
        //取消事件监听
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.SearchSampleHouse_DisplayInfo, DisplayHouseInfo);
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.SearchSampleHouse_Favor, ChangeFavorState);
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.SearchSampleHouse_GoToShop, GotoShop);
        PelteVio.GalbevelRefreshManager.UnRegisterRefreshAction(this.Refresh);
    }

    public void OnEnable()
    {
        //监听
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.SearchSampleHouse_DisplayInfo, DisplayHouseInfo);
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.SearchSampleHouse_Favor, ChangeFavorState);
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.SearchSampleHouse_GoToShop, GotoShop);
        PelteVio.GalbevelRefreshManager.RegisterRefreshAction(this.Refresh);
    }

    /// <summary>
    /// 从开始界面登录进来，初始化界面数据
    /// </summary>
    /// <param name="_id"></param>
    public void InitdataWithHouseId(string _id)
    {
        // The entry from the start screen is a floor plan, so design navigation and Refresh use
        // the type-2 path.
        HouseType = 2;
        StartCoroutine(DisplaySearchSampleFromHouseByIdThread(_id));
    }
    //从开始界面进来，初始化界面数据
    IEnumerator DisplaySearchSampleFromHouseByIdThread(string _houseId)
    {
        //#获取户型数据详情
        m_pJsonHouseType = MelviVex.AutoInterface.GetHouseTypeInfo(_houseId);

        // A null floor plan ends the coroutine here, since ConversionData and the log below both
        // read its fields.
        if (m_pJsonHouseType != null)
        {
            house2djson = m_pJsonHouseType.house_2Djson;
        }
        else
        {
            Debug.LogError("error: 户型数据 is NULL");
            yield break;
        }

        // The plan's details are shown before the list query, so the panel is filled while the
        // sample houses load.
        UIDataSearchHourceType UIdata = new UIDataSearchHourceType();
        ConversionData(m_pJsonHouseType, UIdata);
        Debug.Log("m_pJsonHouseType : " + m_pJsonHouseType.toString ());
        if (m_pUIFamilySearchPanle == null)
        {
            m_pUIFamilySearchPanle = this.GetComponent<Mui_FamilySearch>();
        }
        //===============UI跟新数据==================
        m_pUIFamilySearchPanle.SetUIData(UIdata);
        //获取户型详情
        SetDecorationButton(m_pJsonHouseType);


        // The query asks for the first page only, offset 0 and size 100; count receives a value
        // through the out parameter.
        int count = 0;
        System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
        stopWatch.Start();
        // The query runs inside the action given to WaitForAction. The stopwatch brackets this
        // wait to log how long it took.
        yield return new WaitForAction(

           () =>
           {
               m_szQuerJsonSampleHouses = MelviVex.AutoInterface.GetSampleHouseInfoByHouseID(out count, 0, 100, _houseId);
           }
           );

        stopWatch.Stop();
        System.TimeSpan ts = stopWatch.Elapsed;
        // Formats as hours:minutes:seconds.centiseconds. For example, 1234 ms gives Milliseconds
        // 234, divided by 10 to 23, so the output is 00:00:01.23.
        string elapsedTime = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
               ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        Debug.Log("RunTime " + elapsedTime);

        UIDataFamilySearchItem[] _szFamily;
        // Slot 0 is kept for the floor plan, so an empty or failed query still gives a one-entry
        // list. With 3 results the array has 4 entries, and result i-1 goes to index i.
        if (m_szQuerJsonSampleHouses == null || m_szQuerJsonSampleHouses.Length == 0)
        {
            _szFamily = new UIDataFamilySearchItem[1];
        }
        else
        {
            _szFamily = new UIDataFamilySearchItem[m_szQuerJsonSampleHouses.Length + 1];
            //添加户型数据到队列
            for (int i = 1; i < _szFamily.Length; i++)
            {
                _szFamily[i] = new UIDataFamilySearchItem();
                ConversionData(m_szQuerJsonSampleHouses[i - 1], _szFamily[i]);
            }
        }
        _szFamily[0] = new UIDataFamilySearchItem();
        ConversionData(m_pJsonHouseType, _szFamily[0]);
        // Waits for the panel's own coroutine to finish filling the list before this coroutine
        // ends.
        yield return (StartCoroutine(m_pUIFamilySearchPanle.SetUIDataThread(_szFamily)));
        yield return null;
    }


    void InitEvent()
    {
        m_pUIHouseDataInfo.OnClick_DecorationButtonEvent += ClickGotoDecorate;
        m_pUIHouseDataInfo.OnClick_EnterDesignEvent += ClickGotoDesignButton;
        m_pUIHouseDataInfo.OnClick_BuyGoodsEvent += ClickBuyButton;
    }

    //跳转到设计界面
    void ClickGotoDesignButton()
    {
    }

    //购买按钮回调
    void ClickBuyButton()
    {
    }

    //跳转到装潢界面
    void ClickGotoDecorate()
    {
    }

    #region 数据转换
    /// <summary>
    /// Type 2 and the id let DisplayHouseInfo and ChangeFavorState act on this entry when it is
    /// chosen or favorited.
    /// </summary>
    private void ConversionData(JsonHouseType inData, UIDataFamilySearchItem outData)
    {
        outData.imageURL = inData.picture_front_cover;
        outData.isCollect = inData.If_Collect;
        outData.type = 2;
        outData.house_id = inData.id;
    }

    /// <summary>
    /// Marks a sample-house entry with type 3. Its favorite state comes from ExIsCollect rather
    /// than a field.
    /// </summary>
    private void ConversionData(JsonSampleHouse inData, UIDataFamilySearchItem outData)
    {
        outData.imageURL = inData.img_house;
        outData.isCollect = inData.ExIsCollect();
        outData.type = 3;
        outData.house_id = inData.id;
    }

    /// <summary>
    /// 将从net层取到的数据 -> 转换到 本层。
    /// </summary>
    /// <param name="inData"></param>
    private void ConversionData(JsonHouseType inData, UIDataSearchHourceType outData)
    {
        Debug.LogError("#未返回");
        outData.searchFamilyType = "搜索户型";
        outData.familyTypeName = inData.name;
        outData.imageURL = inData.picture_front_cover;
        Debug.Log("转换数据的时候： picture_front_cover: " + inData.picture_front_cover);
        outData.styleTitle = inData.name;

        //XXXX市XXXX区XXXX小区
        outData.region_province = inData.region_province;
        outData.region_city = inData.region_city;
        outData.region_country = inData.region_area;
        outData.aress = inData.housing_estate;
        outData.specification_design = inData.specification_design;
        outData.buildingArea = inData.area;
        outData.insideSpace = inData.area_comprising;
        outData.house_id = inData.id;
        if (string.IsNullOrEmpty(inData.house_2Djson))
        {
            outData.hasPaintHouseData = false;
        }
        else
        {
            outData.hasPaintHouseData = true;
        }

        outData.pattern_bedroom = inData.pattern_bedroom;
        outData.pattern_kitchen = inData.pattern_kitchen;
        outData.pattern_livingroom = inData.pattern_living_room;
        outData.pattern_toilet = inData.pattern_toilet;

        if (string.IsNullOrEmpty(inData.house_2Djson) )
        {
            outData.hasPaintHouseData = false;
            outData.hasHouse2dJson = false;
        }
        else
        {
            outData.hasPaintHouseData = true;
            outData.hasHouse2dJson = true;
        }
    }

    /// <summary>
    /// 将从net层取到的数据 -> 转换到 本层。
    /// </summary>
    /// <param name="inData"></param>
    private void ConversionData(JsonHouseType inData, JsonSampleHouse inData1, UIDataSearchSampleHouse outData)
    {
        Debug.Log("=====================================转换数据复核中！！！！");
        outData.searchFamilyType = "户型搜索";
        outData.familyTypeName = inData.name;
        outData.stype = inData1.name;
        Debug.Log("============================= inData1.name = "+inData1.name);
        outData.imageURL = inData1.img_house;
        //根据返回值里的pictures_effect中的每一个文件，的  大图名是否  和  作为缩略图的文件相同，相同则取出大图name，如果能下载成功，则显示对应大图。
        if (inData1.pictures_effect != null)
        {
            int i_1 = inData1.pictures_effect.Length;

            for (var i_ = 0; i_ < i_1; i_++)
            {
                if (inData1.pictures_effect[i_].effect_img_small.Equals(inData1.img_house))
                {
                    if (string.IsNullOrEmpty(inData1.pictures_effect[i_].effect_img_big))
                    { }
                    else
                    {
                        outData.imageURL = inData1.pictures_effect[i_].effect_img_big;
                    }
                    break;
                }
            }
        }
        Debug.Log("========== 显示的大图是： "+outData.imageURL);
        outData.styleTitle = inData1.name;

        //XXXX市XXXX区XXXX小区
        outData.region_province = inData.region_province;
        outData.region_city = inData.region_city;
        outData.region_country = inData.region_area;
        outData.aress = inData.housing_estate;
        outData.buildingArea = inData.area;
        outData.insideSpace = inData.area_comprising;

        outData.styles = GalbevelToolDataConver.GetArrayWithSymbol(inData1.styles, ',');
        outData.specification_design = inData1.outline;

        outData.softdecoration_totalprice = inData1.softdecoration_totalprice;

        outData.pattern_bedroom = inData.pattern_bedroom;
        outData.pattern_kitchen = inData.pattern_kitchen;
        outData.pattern_livingroom = inData.pattern_living_room;
        outData.pattern_toilet = inData.pattern_toilet;

        // Paint availability depends on the plan's 2D json, not on the sample house's 3D json.
        if (string.IsNullOrEmpty(inData.house_2Djson)  )
        {
            outData.hasPaintHouseData = false;
            outData.hasHouse2dJson = false;
        }
        else
        {
            outData.hasPaintHouseData = true;
            outData.hasHouse2dJson = true;
        }
        Debug.Log("=====================================转换数据结束！！！！");
    }
    #endregion

    #region
    /// <summary>
    /// 设置装潢按钮数据
    /// </summary>
    /// <param name="_house">户型实体数据</param>
    /// <param name="_sampleHouse">样板间实体数据</param>
    void SetDecorationButton(JsonHouseType _house, JsonSampleHouse _sampleHouse = null)
    {
        DownloadProgressBar download = m_pUIFamilySearchPanle.datas.DecorationButton.gameObject.GetAddComponent<DownloadProgressBar>();
        ElraNix.MCtrlDownloadScene _down = m_pUIFamilySearchPanle.datas.DecorationButton.gameObject.GetAddComponent<ElraNix.MCtrlDownloadScene>();
        _down.setDownloadData(ElraNix.DataNotConfuser.HouseDesignContent.GetHouseDesignContent(_house, _sampleHouse), true);

        if (!string.IsNullOrEmpty(_house.house_2Djson))
        {
            DisplayUserGuide_Decoration();
        }
    }

    private void InitPaintBtnListener()
    {
        // Added once from Start. GetComponentInChildren also checks this GameObject itself, and
        // the button opens the paint scene.
        this.gameObject.GetComponentInChildren<Mui_SearchDataInfo_Panel>().drawingHouseTypeButton.onClick.AddListener(
            () =>
            {
                GotoPaintHouseScene();
            }
            );
    }

    //跳转场景到绘制
    void GotoPaintHouseScene()
    {
        // The static loader fields pass the data to the paint scene, so they are set before the
        // scene change. The PaintMode event then hides this panel through OnInterfaceModeChange.
        PaintHouseDataLoader.PaintHouseData = house2djson;
        PaintHouseDataLoader.m_pJsonHouseType = m_pJsonHouseType; 
        GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.OverWrite);

        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.PaintMode);
    }

    /// <summary>
    /// 跳转场景到设计界面
    /// </summary>
    void GotoDesignHouseScene()
    {
        Debug.Log("GotoDesignHouseScene");

        // Type 2 loads the plan's 2D json and type 3 loads the sample house's 3D json. A null json
        // skips loading, but DesignMode is still sent and hides this panel.
        if (HouseType == 2)
        {
            Debug.Log("Type: " + HouseType);
            if (house2djson != null)
            {
                GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(house2djson);
            }
        }
        else if (HouseType == 3)
        {
            if (house2djsonplus != null)
            {
                GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(house2djsonplus);
            }
            Debug.Log("Type: " + HouseType);
        }


        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.DesignMode);
    }

    //改动界面模式
    void OnInterfaceModeChange(object _obj)
    {
        // Unboxing to int accepts a boxed int as well as the boxed InterfaceMode that
        // GotoPaintHouseScene sends. Any mode other than ViewMode hides the panel.
        ElraNix.InterfaceMode mode = (ElraNix.InterfaceMode)(int)_obj;
        if (mode.Equals(ElraNix.InterfaceMode.ViewMode))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


    public void OnDestroy()
    {
        // These removals pair with the registrations in Start.
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.ChangeViewMode, OnInterfaceModeChange);
        PelteVio.PelteVio.UnregisterEvent("UseGuide_GotoPaintHouseSceneBySearchSampleHouse", UserGuide_GotoPaint);
        PelteVio.PelteVio.UnregisterEvent("UseGuide_GotoDesignSceneBySearchSampleHouse", UserGuide_GotoDecoration);
    }
    #endregion

    #region 用户指引事件
    /// <summary>
    /// The payload is ignored. The guide's view UI is closed before the scene changes.
    /// </summary>
    void UserGuide_GotoPaint(object _obj)
    {
        PelteVio.PelteVio.SendEvent("UseGuide_QuitViewUI");
        GotoPaintHouseScene();
    }

    void UserGuide_GotoDecoration(object _obj)
    {
        PelteVio.PelteVio.SendEvent("UseGuide_QuitViewUI");
        GotoDesignHouseScene();
    }


    /// <summary>
    /// 显示用户指引-『装潢到三维』
    /// </summary>
    void DisplayUserGuide_Decoration()
    {
        // An exception while loading or showing the guide is logged here, so it does not reach
        // DisplayHouseInfo, Refresh or the coroutine through SetDecorationButton.
        try
        {
            if (UserGuideManager.NeedUserGuide_ViewUI())
            {
                // The guide UI is loaded on the normal canvas and anchored to the decoration
                // button's RectTransform.
                GameObject ordinaryTips = PelteVio.GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", PelteVio.CanvasType.normalUICanvas);
                ordinaryTips.SetActive(true);
                UserGuideManager.instance.DisplayGuideUi("PaintedHouse3D7", m_pUIFamilySearchPanle.datas.DecorationButton.GetComponent<RectTransform>());
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
    #endregion
}
