/*
 * Drives a house panel that shows either a house type (mode 2) or a sample house (mode 3) in a
 * read-only view, with an edit view it can switch to. SetUIData fills the read-only view and
 * stores the record. OnClickEditorButton copies that stored record into the edit controls through
 * SetUIDataModifyInfo. OnClickModifyCompleteButton reads the controls back through
 * GetUIHouseTypeData or GetUISampleHouseData, refreshes the read-only view and sends
 * UpdateHouseInfoFromHouseTypeInfoPanel. While editing, input and address listeners update the
 * required-field flags of a MuiInforPanelVaild, which gates saving for house types. The HouseType
 * field picks the branch each shared method takes.
 */
using System.Collections;
using System.Collections.Generic;
using MaterialUI;
using PelteVio;
using TorlaDex;
using TorlaDex.Components.Complex;
using ElraNix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Mui_HouseType_Infor_Panel : MonoBehaviour {
    // 图片的URL地址
    private string imageURL;
    /// <summary>
    /// Holds one flag per required field. It is created in Start, so the input listeners and the
    /// complete button depend on Start having run.
    /// </summary>
    MuiInforPanelVaild muiInforPanelVaild;
    public Transform tips;
    Text tipsText;
    string tipsStr;
    /// <summary>
    /// Found on tips in Awake; its alpha alone shows or hides the validation message.
    /// </summary>
    CanvasGroup tipsCanvasGroup;
    float targetAlpha = 0;
    #region 户型 点击的是详情界面
    public GameObject HouseTypeData_Panel;
    /// <summary>
    /// 修改户型数据的界面
    /// </summary>
    public GameObject ModifyHouseTypeData_Panel;
    public GameObject ModifyDesigner;
    public GameObject ModifySoftDecorationTotalPrice;
    public GameObject ModifyDescriptionOfDesign;
    public GameObject HouseTypeDesigner;
    public GameObject HouseTypeSoftDecorationTotalPrice;
    public GameObject HouseTypeDescriptionOfDesign;
    public GameObject HouseTypeCommissionTotalPrice;
    public GameObject HouseTypeStyles;
    public GameObject ModifyHouseTypeStyle;
    public Image imageBg;

    // 户型名称
    public Text houseTypeNameText;
    public InputField houseTypeNameInputField;
    // 户型的属性：公开  私有
    public Text propery;
    public Toggle publishToggle;
    public Toggle privateToggle;
    // 区域信息
    public Text regionInfoText;
    public GalbevelUIAddressInputField_china addressInfo;
    // 小区信息
    public Text housingestateText;
    public InputField housingestateInputField;
    // 户型信息
    public Text laberText;
    public InputField bedRoom;
    public InputField livingRoom;
    public InputField kitchen;
    public InputField toilet;

    public Text bedroomDataText;
    public Text buildingAreaText;
    public InputField buildingAreaInputField;
    // 套内面积
    public Text insideSpace;
    public Text modifyInsideSpace;
    // 风格
    public Text style;
    // 设计师  
    public Text designer;
    public Text modifyHouseTypeDesigner;
    // 软装费用
    public Text softDecorationTotalPrice;
    public Text modifyTotalPrice;
    // 设计说明
    public Text descriptionOfDesign;
    public InputField modifyDescriptionOfDesign;
    // 委托费用
    public Text commissionTotalPrice;

    public Button detailViewButton;
    public Button EnterDesignButton;
    public Button EditorOrBuy;
    public System.Action OnClickEditorEvent;
    public System.Action OnClickBuyEvent;
    public Button modify_backButton;
    public Button modify_completeButton;

    public System.Action OnClickDetailViewButtonEvent;
    public System.Action OnClickModifybackButtonEvent;
    public System.Action OnClickBackButtonEvent;
    public System.Action OnClickEnterDesignEvent;
    public System.Action OnClickModifyCompleteButtonEvent;
    public DropdownCheckbox checkBox;

    public Text m_regionInfoText;
    public Text m_housingestateText;
    public Text m_bedroomInfoText;
    public Text m_buildingareaInfoText;
    public GameObject m_bedRoomInfoManager;
    #endregion

    /// <summary>
    /// Last record passed to a SetUIData overload. The edit button reloads it into the edit view
    /// and GetUISampleHouseData copies its unedited fields, so SetUIData must be called before
    /// either.
    /// </summary>
    private UIDataSampleHouse tempSampleHouse;
    private UIDataHouseType tempHouseType;

    // 打开详情页面
    public void OnClickDetailViewButton()
    {
        // The coroutine from APIConnection.instance is run by this component, so it runs only
        // while this object stays active.
        StartCoroutine(APIConnection.instance.OpenDesignerProfitListUrl());
    }

    // 进入设计
    public void OnClickEnterDesign()
    {

    }

    public void OnClickModifyCompleteButton()
    {
        // House types are validated before saving; sample houses skip validation and save
        // directly.
        if (HouseType == HOUSETYPE)
        {
            // When validation passes, the tip is hidden and the read-only panel returns. The
            // record is rebuilt from the edit controls, shown, and then sent with action Update
            // under UpdateHouseInfoFromHouseTypeInfoPanel.
            if (muiInforPanelVaild.MuiDataVaild())
            {
                Debug.Log("此界面是户型");
                tipsCanvasGroup.alpha = 0;
                HouseTypeData_Panel.gameObject.SetActive(true);
                ModifyHouseTypeData_Panel.gameObject.SetActive(false);
                UIDataHouseType _houseType = GetUIHouseTypeData();
                SetUIData(_houseType);
                GalbevelUIItemEventArgs<UIDataHouseType> itemArgs = new GalbevelUIItemEventArgs<UIDataHouseType>(GalbevelUIActionType.Update, _houseType);
                PelteVio.PelteVio.SendEvent(ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, itemArgs);
            }
            else
            {
                // On failure JudgeNotNull runs before infoStr is read, and the message is shown
                // for 2 seconds while the edit panel stays open.
                ModifyFinish();
                tipsStr = muiInforPanelVaild.infoStr;
                tips.transform.FindChild("Text").GetComponent<Text>().text = tipsStr;
                StartCoroutine(ShowTips(2));
            }
        }
        else if (HouseType == SAMPLEHOUSE)
        {
            Debug.Log("此界面是样板间");
            tipsCanvasGroup.alpha = 0;
            HouseTypeData_Panel.gameObject.SetActive(true);
            ModifyHouseTypeData_Panel.gameObject.SetActive(false);
            // Region, estate, room counts, building area and soft decoration price come from the
            // stored tempSampleHouse, because those edit controls are hidden for sample houses.
            UIDataSampleHouse _sampleHouse = GetUISampleHouseData();
            SetUIData(_sampleHouse);
            GalbevelUIItemEventArgs<UIDataSampleHouse> itemArgs = new GalbevelUIItemEventArgs<UIDataSampleHouse>(GalbevelUIActionType.Update, _sampleHouse);
            PelteVio.PelteVio.SendEvent(ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, itemArgs);
        }
    }
    /// <summary>
    /// Shows the tip for f seconds by setting the CanvasGroup alpha to 1 and then back to 0.
    /// </summary>
    IEnumerator ShowTips(float f)
    {
        tipsCanvasGroup.alpha = 1;
        yield return new WaitForSeconds(f);
        tipsCanvasGroup.alpha = 0;
    }

    // 修改数据相关
    public void OnClickModifybackButton()
    {
        // Discards edits by switching panels only. The edit controls keep their text until the
        // next SetUIDataModifyInfo overwrites it.
        HouseTypeData_Panel.gameObject.SetActive(true);
        ModifyHouseTypeData_Panel.gameObject.SetActive(false);
    }
    private void Awake()
    {
        // tips must have a child named Text and a CanvasGroup. Looking them up in Awake makes them
        // available before Start wires listeners that may call ShowTips.
        tipsText = tips.transform.FindChild("Text").GetComponent<Text>();
        tipsCanvasGroup = tips.transform.GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // Each handler is added to its public Action and also wired to its button.
        OnClickDetailViewButtonEvent += OnClickDetailViewButton;
        detailViewButton.onClick.AddListener(OnClickDetailViewButton);
        OnClickEnterDesignEvent += OnClickEnterDesign;
        EnterDesignButton.onClick.AddListener(OnClickEnterDesign);
        OnClickModifyCompleteButtonEvent += OnClickModifyCompleteButton;
        modify_completeButton.onClick.AddListener(OnClickModifyCompleteButton);
        OnClickModifybackButtonEvent += OnClickModifybackButton;
        modify_backButton.onClick.AddListener(OnClickModifybackButton);
        OnClickEditorEvent += OnClickEditorButton;
        EditorOrBuy.onClick.AddListener(OnClickEditorButton);
        OnClickBuyEvent += OnClickBuyButton;

        houseTypeNameInputField.ActivateInputField();
        // The validation object must exist before any of the listeners below can fire.
        muiInforPanelVaild = new MuiInforPanelVaild();

        // Each required input updates its own flag on every change of its text.
        houseTypeNameInputField.onValueChanged.AddListener(delegate { LockInputName(houseTypeNameInputField); });
        housingestateInputField.onValueChanged.AddListener(delegate { LockInputHousing_Estate(housingestateInputField); });
        bedRoom.onValueChanged.AddListener(delegate { LockInputBedroom(bedRoom); });
        livingRoom.onValueChanged.AddListener(delegate { LockInputLivingroom(livingRoom); });
        kitchen.onValueChanged.AddListener(delegate { LockInputKitchenroom(kitchen); });
        toilet.onValueChanged.AddListener(delegate { LockInputToiletroom(toilet); });

        // Address changes cascade. A new province clears the city and county flags, and a new city
        // clears the county flag, so each lower level must be picked again before it counts as
        // filled.
        addressInfo.OnChanged_Province += (object sender, System.EventArgs e) =>
        {
            muiInforPanelVaild.hasProvince = true;
            muiInforPanelVaild.hasCity = false;
            muiInforPanelVaild.hasCountry = false;
            ModifyFinish();
        };
        addressInfo.OnChanged_City += (object sender, System.EventArgs e) =>
        {
            muiInforPanelVaild.hasCity = true;
            muiInforPanelVaild.hasCountry = false;
            ModifyFinish();
        };
        addressInfo.OnChanged_County += (object sender, System.EventArgs e) =>
        {
            muiInforPanelVaild.hasCountry = true;
            ModifyFinish();
        };
    }

    public void OnDisable()
    {
        // Hides the commission price and its row on disable; SetUIData for a sample house decides
        // again whether to show them.
        commissionTotalPrice.gameObject.SetActive(false);
        HouseTypeCommissionTotalPrice.SetActive(false);
    }

    public void ModifyFinish()
    {
        // Every flag change ends here, so the validation state is rechecked after each edit.
        muiInforPanelVaild.JudgeNotNull();
    }
    // lock 锁
    public void LockInputName(InputField input)
    {
        // Whitespace-only text counts as empty. For example, "  " trims to length 0 and sets
        // hasName false, while " A " sets it true.
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasName = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasName = false;
            ModifyFinish();
        }
    }
    public void LockInputHousing_Estate(InputField input)
    {
        // Same trim rule as the name, tracking hasCommunity.
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasCommunity = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasCommunity = false;
            ModifyFinish();
        }
    }
    public void LockInputBedroom(InputField input)
    {
        // The four room-count inputs follow the same rule, each with its own flag, so clearing any
        // one of them marks it missing.
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasBedroom = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasBedroom = false;
            ModifyFinish();
        }
    }
    public void LockInputLivingroom(InputField input)
    {
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasLivingroom = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasLivingroom = false;
            ModifyFinish();
        }
    }
    public void LockInputKitchenroom(InputField input)
    {
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasKitchenroom = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasKitchenroom = false;
            ModifyFinish();
        }
    }
    public void LockInputToiletroom(InputField input)
    {
        string temp = input.text.Trim();
        if (temp.Length > 0)
        {
            this.muiInforPanelVaild.hasToiletroom = true;
            ModifyFinish();
        }
        else if (temp.Length == 0)
        {
            this.muiInforPanelVaild.hasToiletroom = false;
            ModifyFinish();
        }
    }

    public void SetUIData(UIDataSampleHouse _sampleHouse, bool isBought = false)
    {
        Debug.Log("设置 封面图片：" + _sampleHouse.img_house);
        // Stores the record and sets sample-house mode before filling the read-only view.
        tempSampleHouse = _sampleHouse;
        imageURL = _sampleHouse.img_house;
        HouseType = SAMPLEHOUSE;
        if (isBought)
        {
            // isBought chooses the action button's role. RemoveAllListeners drops the handler
            // added in Start or by an earlier call, so the button fires one handler only, here
            // labelled 购买 (buy).
            this.EditorOrBuy.onClick.RemoveAllListeners();
            this.EditorOrBuy.onClick.AddListener(OnClickBuyButton);
            this.EditorOrBuy.transform.FindChild("EditorOrBuyText").GetComponent<Text>().text = "购买";
        }
        else
        {
            this.EditorOrBuy.onClick.RemoveAllListeners();
            this.EditorOrBuy.onClick.AddListener(OnClickEditorButton);
            this.EditorOrBuy.transform.FindChild("EditorOrBuyText").GetComponent<Text>().text = "编辑";
        }
        houseTypeNameText.text = _sampleHouse.name;

        // IsPublic true shows 发布 and false shows 私有.
        if (_sampleHouse.IsPublic)
        {
            propery.text = "发布";
        }
        else
        {
            propery.text = "私有";
        }

        // The three region parts are joined with no separator here, unlike the slash-separated
        // edit view.
        regionInfoText.text = _sampleHouse.region_province + _sampleHouse.region_city + _sampleHouse.region_country;

        string t_pattern_bedroom, t_pattern_livingroom, t_pattern_kitchen, t_pattern_toilet;
        // Each count goes through DigitalcaseconversionTool.UpperWord and is followed by its unit,
        // giving text of the form N室N厅N厨N卫.
        t_pattern_bedroom = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_bedroom);
        t_pattern_livingroom = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_livingroom);
        t_pattern_kitchen = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_kitchen);
        t_pattern_toilet = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_toilet);
        bedroomDataText.text = t_pattern_bedroom + "室" + t_pattern_livingroom + "厅" + t_pattern_kitchen + "厨" + t_pattern_toilet + "卫";

        laberText.text = _sampleHouse.housing_estate;
        buildingAreaText.text = _sampleHouse.area;
        insideSpace.text = _sampleHouse.area_comprising;

        // The text is cleared first because the loop below appends to it. Checkbox entries left
        // selected from an earlier house are unchecked before this house's entries are set to true.
        style.text = null;
        List<string> previousStyles = checkBox.GetUIStylesData();
        if (previousStyles != null)
        {
            // Iterating a copy keeps the loop valid even if unchecking changes the list that
            // GetUIStylesData returned.
            foreach (string previousStyle in previousStyles.ToArray())
            {
                checkBox.SetUIData(previousStyle, false);
            }
        }
        // 这个样板间的风格
        if (_sampleHouse.styles != null)
        {
            Debug.Log("这个样板间的风格 个数 Length=" + _sampleHouse.styles.Length);
            for (int i = 0; i < _sampleHouse.styles.Length; i++)
            {
                // Each style name is followed by four spaces, so the text ends with trailing
                // spaces.
                style.text += _sampleHouse.styles[i] + "    ";
                checkBox.SetUIData(_sampleHouse.styles[i], true);
            }
        }
        else
        {
            Debug.Log("这个样板间的风格 个数 = " + 0);
        }
        HouseTypeStyles.gameObject.SetActive(true);
        HouseTypeSoftDecorationTotalPrice.gameObject.SetActive(true);
        // 设计师
        designer.text = _sampleHouse.designer_name;

        float temp = 0;
        // Numeric prices above 10000 are shown in units of 10000 (万元) with up to four decimals,
        // other numbers in 元, and unparsable text as it is. For example, "25000" gives "2.5万元".
        // "10000" is not above the limit and gives "10000元". "123456.7" gives "12.3457万元".
        if (float.TryParse(_sampleHouse.softdecoration_totalprice, out temp))
        {
            if (temp > 10000)
            {
                // 转化为万元
                float tempDevided = temp / 10000;
                string tempStr = tempDevided.ToString("####.####");
                softDecorationTotalPrice.text = tempStr + "万元";
            }
            else
            {
                softDecorationTotalPrice.text = temp.ToString() + "元";
            }
        }
        else
        {
            softDecorationTotalPrice.text = _sampleHouse.softdecoration_totalprice;
        }
        // 设计说明
        if (string.IsNullOrEmpty(_sampleHouse.specification_design))
        {
            descriptionOfDesign.text = "暂无";
        }
        else
        {
            descriptionOfDesign.text = _sampleHouse.specification_design;
        }

        // Commission is shown only for a house that is not bought and has a non-empty
        // commission_total; the label and its row are toggled together.
        if (!isBought)
        {
            if (!string.IsNullOrEmpty(_sampleHouse.commission_total))
            {
                commissionTotalPrice.text = _sampleHouse.commission_total;
                commissionTotalPrice.gameObject.SetActive(true);
                HouseTypeCommissionTotalPrice.SetActive(true);
            }
            else
            {
                commissionTotalPrice.text = _sampleHouse.commission_total;
                commissionTotalPrice.gameObject.SetActive(false);
                HouseTypeCommissionTotalPrice.SetActive(false);
            }
        } else
        {
            Debug.Log("isBought: "+ isBought);
            commissionTotalPrice.gameObject.SetActive(false);
            HouseTypeCommissionTotalPrice.SetActive(false);
        }
        // The cover is loaded from the stored URL through the ImageLoader obtained from imageBg.
        ImageLoader imageLoader = imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(imageURL);
    }

    // 相信户型里面的修改信息界面
    public void SetUIDataModifyInfo(UIDataSampleHouse _sampleHouse)
    {
        // Sample houses keep location, room counts and building area fixed. Their inputs are
        // hidden and read-only texts are shown instead, and GetUISampleHouseData takes those
        // values from tempSampleHouse.
        HouseType = SAMPLEHOUSE;
        imageURL = _sampleHouse.img_house;
        houseTypeNameInputField.text = _sampleHouse.name;

        if (_sampleHouse.IsPublic)
        {
            // Only the toggle that matches the state is switched on here; the other toggle is not
            // touched.
            publishToggle.isOn = true;
        }
        else
        {
            privateToggle.isOn = true;
        }
        m_bedRoomInfoManager.gameObject.SetActive(false);

        addressInfo.gameObject.SetActive(false);
        housingestateInputField.gameObject.SetActive(false);
        buildingAreaInputField.gameObject.SetActive(false);

        m_regionInfoText.gameObject.SetActive(true);
        // Region parts are joined with slashes in the edit view.
        m_regionInfoText.text = _sampleHouse.region_province + "/" + _sampleHouse.region_city + "/" + _sampleHouse.region_country;
        m_bedroomInfoText.gameObject.SetActive(true);
        string t_pattern_bedroom, t_pattern_livingroom, t_pattern_kitchen, t_pattern_toilet;
        t_pattern_bedroom = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_bedroom);
        t_pattern_livingroom = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_livingroom);
        t_pattern_kitchen = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_kitchen);
        t_pattern_toilet = DigitalcaseconversionTool.UpperWord(_sampleHouse.pattern_toilet);
        m_bedroomInfoText.text = t_pattern_bedroom + "室" + t_pattern_livingroom + "厅" + t_pattern_kitchen + "厨" + t_pattern_toilet + "卫";

        m_housingestateText.gameObject.SetActive(true);
        m_housingestateText.text = _sampleHouse.housing_estate;
        m_buildingareaInfoText.gameObject.SetActive(true);
        m_buildingareaInfoText.text = _sampleHouse.area;
        modifyInsideSpace.text = _sampleHouse.area_comprising;
        ModifyHouseTypeStyle.gameObject.SetActive(true);
        ModifySoftDecorationTotalPrice.gameObject.SetActive(true);


        // Styles are only checked here, not cleared first. A null or empty list logs an error and
        // leaves the checkbox as it is.
        if (_sampleHouse.styles == null || _sampleHouse.styles.Length == 0)
        {
            Debug.LogError("风格的数据为空");
        }
        else
        {
            for (int i = 0; i < _sampleHouse.styles.Length; i++)
            {
                checkBox.SetUIData(_sampleHouse.styles[i], true);
            }
        }
        modifyHouseTypeDesigner.text = _sampleHouse.designer_name;
        float temp = 0;
        // Same price formatting as the read-only view, written to modifyTotalPrice.
        if (float.TryParse(_sampleHouse.softdecoration_totalprice, out temp))
        {
            if (temp > 10000)
            {
                // 转化为万元
                float tempDevided = temp / 10000;
                string tempStr = tempDevided.ToString("####.####");
                modifyTotalPrice.text = tempStr + "万元";
            }
            else
            {
                modifyTotalPrice.text = temp.ToString() + "元";
            }
        }
        else
        {
            modifyTotalPrice.text = _sampleHouse.softdecoration_totalprice;
        }
        modifyDescriptionOfDesign.text = _sampleHouse.specification_design;
        ImageLoader imageLoader = imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(imageURL);
    }

    public void SetUIDataModifyInfo(UIDataHouseType _houseType)
    {
        // Runs before any field of _houseType is read, including the Trim calls on the room counts
        // below.
        _houseType.JudgeDataNotNull();
        HouseType = HOUSETYPE;
        houseTypeNameInputField.text = _houseType.name;
        imageURL = _houseType.picture_front_cover;
        if (_houseType.IsPublic)
        {
            publishToggle.isOn = true;
        }
        else
        {
            privateToggle.isOn = true;
        }

        // House types expose every location and size field for editing, the reverse of the
        // sample-house layout, while the style and soft decoration price rows are hidden.
        addressInfo.gameObject.SetActive(true);
        m_regionInfoText.gameObject.SetActive(false);
        addressInfo.S_province = _houseType.region_province;
        addressInfo.S_city = _houseType.region_city;
        addressInfo.S_count = _houseType.region_country;

        m_bedRoomInfoManager.gameObject.SetActive(true);
        m_bedroomInfoText.gameObject.SetActive(false);
        // Room counts are trimmed. Setting an input's text fires its onValueChanged listener when
        // the text changes, which updates that field's validation flag.
        bedRoom.text = _houseType.pattern_bedroom.Trim();
        livingRoom.text = _houseType.pattern_livingroom.Trim();
        kitchen.text = _houseType.pattern_kitchen.Trim();
        toilet.text = _houseType.pattern_toilet.Trim();

        housingestateInputField.gameObject.SetActive(true);
        m_housingestateText.gameObject.SetActive(false);
        housingestateInputField.text = _houseType.housing_estate;
        buildingAreaInputField.gameObject.SetActive(true);
        m_buildingareaInfoText.gameObject.SetActive(false);
        buildingAreaInputField.text = _houseType.area;
        modifyInsideSpace.text = _houseType.area_comprising;
        ModifyHouseTypeStyle.gameObject.SetActive(false);
        ModifyDesigner.gameObject.SetActive(true);
        modifyHouseTypeDesigner.text = _houseType.designer;

        ModifySoftDecorationTotalPrice.gameObject.SetActive(false);
        modifyDescriptionOfDesign.gameObject.SetActive(true);
        modifyDescriptionOfDesign.text = _houseType.specification_design;
        ImageLoader imageLoader = imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(_houseType.picture_front_cover);
    }

    public void SetUIData(UIDataHouseType _houseType)
    {
        // House types always get the edit label and handler; there is no buy mode for them.
        tempHouseType = _houseType;
        HouseType = HOUSETYPE;
        this.EditorOrBuy.onClick.RemoveAllListeners();
        this.EditorOrBuy.onClick.AddListener(OnClickEditorButton);
        this.EditorOrBuy.transform.FindChild("EditorOrBuyText").GetComponent<Text>().text = "编辑";
        houseTypeNameText.text = _houseType.name;
        if (_houseType.IsPublic)
        {
            propery.text = "发布";
        }
        else
        {
            propery.text = "私有";
        }
        regionInfoText.text = _houseType.region_province + _houseType.region_city + _houseType.region_country;

        string t_pattern_bedroom, t_pattern_livingroom, t_pattern_kitchen, t_pattern_toilet;
        t_pattern_bedroom = DigitalcaseconversionTool.UpperWord(_houseType.pattern_bedroom);
        t_pattern_livingroom = DigitalcaseconversionTool.UpperWord(_houseType.pattern_livingroom);
        t_pattern_kitchen = DigitalcaseconversionTool.UpperWord(_houseType.pattern_kitchen);
        t_pattern_toilet = DigitalcaseconversionTool.UpperWord(_houseType.pattern_toilet);
        bedroomDataText.text = t_pattern_bedroom + "室" + t_pattern_livingroom + "厅" + t_pattern_kitchen + "厨" + t_pattern_toilet + "卫";

        laberText.text = _houseType.housing_estate;
        insideSpace.text = _houseType.area_comprising;
        buildingAreaText.text = _houseType.area;
        // The style text is copied from the checkbox's current label, not from the record.
        style.text = checkBox.laberText.text;
        designer.text = _houseType.designer;
        if (string.IsNullOrEmpty(_houseType.specification_design))
        {
            descriptionOfDesign.text = "暂无";
        }
        else
        {
            descriptionOfDesign.text = _houseType.specification_design;
        }
        Debug.Log("设置 设计说明： " + _houseType.specification_design);
        // The style, soft decoration and commission rows are shown only for sample houses and are
        // hidden for house types.
        HouseTypeStyles.gameObject.SetActive(false);
        HouseTypeSoftDecorationTotalPrice.gameObject.SetActive(false);
        ImageLoader imageLoader = imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(_houseType.picture_front_cover);
        HouseTypeCommissionTotalPrice.gameObject.SetActive(false);
    }

    public UIDataHouseType GetUIHouseTypeData()
    {
        // Builds a fresh record from the panel's controls only. Nothing is copied from
        // tempHouseType, so fields this method does not assign keep their defaults.
        UIDataHouseType uiData = new UIDataHouseType();

        uiData.name = houseTypeNameInputField.text;
        uiData.picture_front_cover = imageURL;
        // If both toggles are on, private wins because it is checked last. If neither is on,
        // IsPublic and is_public keep their defaults.
        if (publishToggle.isOn)
        {
            uiData.IsPublic = true;
            uiData.is_public = "1";
        }
        if (privateToggle.isOn)
        {
            uiData.IsPublic = false;
            uiData.is_public = "0";
        }
        uiData.region_province = addressInfo.S_province;
        uiData.region_city = addressInfo.S_city;
        uiData.region_country = addressInfo.S_count;
        uiData.housing_estate = housingestateInputField.text;
        uiData.pattern_bedroom = bedRoom.text;
        uiData.pattern_livingroom = livingRoom.text;
        uiData.pattern_kitchen = kitchen.text;
        uiData.pattern_toilet = toilet.text;
        uiData.area = buildingAreaInputField.text;
        // 套内面积
        uiData.area_comprising = insideSpace.text;

        List<string> styleLabel = checkBox.GetUIStylesData();
        if (styleLabel != null)
        {
            uiData.styles = styleLabel.ToArray();
        }
        // 风格名称转换为风格ID
        try
        {
            // Each element is passed both as the name to look up and as the out target, so
            // TryGetStyleId overwrites it with whatever it writes out. Any exception in the loop
            // is logged, and the record, possibly only partly converted, is still returned.
            for (int count = uiData.styles.Length, i = 0; i < count; i++)
            {
                StyleDropdownListLoader.TryGetStyleId(out uiData.styles[i], uiData.styles[i]);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }

        uiData.specification_design = modifyDescriptionOfDesign.text;
        // Reading the data also reloads the cover on imageBg as a side effect.
        ImageLoader imageLoader = imageBg.GetAddComponent<ImageLoader>();
        imageLoader.loadImage(uiData.picture_front_cover);
        return uiData;
    }

    public UIDataSampleHouse GetUISampleHouseData()
    {
        UIDataSampleHouse uiData = new UIDataSampleHouse();

        // Only the name, visibility, styles, designer, inside area and description come from the
        // edit controls. The image URL comes from imageURL, and location, room counts, building
        // area and soft decoration price come from tempSampleHouse.
        uiData.img_house = imageURL;

        uiData.name = houseTypeNameInputField.text;
        if (publishToggle.isOn)
        {
            uiData.IsPublic = true;
            uiData.is_public = "1";
        }
        if (privateToggle.isOn)
        {
            uiData.IsPublic = false;
            uiData.is_public = "0";
        }
        uiData.region_province = tempSampleHouse.region_province;
        uiData.region_city = tempSampleHouse.region_city;
        uiData.region_country = tempSampleHouse.region_country;
        uiData.housing_estate = tempSampleHouse.housing_estate;
        uiData.pattern_bedroom = tempSampleHouse.pattern_bedroom;
        uiData.pattern_livingroom = tempSampleHouse.pattern_livingroom;
        uiData.pattern_kitchen = tempSampleHouse.pattern_kitchen;
        uiData.pattern_toilet = tempSampleHouse.pattern_toilet;
        uiData.area = tempSampleHouse.area;
        uiData.area_comprising = tempSampleHouse.area_comprising;

        List<string> styleLabel = checkBox.GetUIStylesData();

        uiData.styles = styleLabel.ToArray();

        // 套内面积
        uiData.area_comprising = modifyInsideSpace.text;

        // 设计师数据
        uiData.designer_name = modifyHouseTypeDesigner.text;

        // 软装费用
        uiData.softdecoration_totalprice = tempSampleHouse.softdecoration_totalprice;

        /// 佣金费用
        uiData.commission_total = commissionTotalPrice.text;

        uiData.specification_design = modifyDescriptionOfDesign.text;
        return uiData;
    }

    // 购买事件
    public void OnClickBuyButton()
    {

    }

    public void SetUIEditorDatas()
    {
    }


    public void OnClickEditorButton()
    {
        Debug.Log("点击了编辑按钮");
        // Opens the edit view and fills it from the record stored by the last SetUIData, chosen by
        // the current mode.
        HouseTypeData_Panel.gameObject.SetActive(false);
        ModifyHouseTypeData_Panel.gameObject.SetActive(true);
        if (HouseType == HOUSETYPE)
        {
            Debug.Log("=========HouseType=2=======");
            SetUIDataModifyInfo(tempHouseType);
        }
        else if (HouseType == SAMPLEHOUSE)
        {
            SetUIDataModifyInfo(tempSampleHouse);
        }
    }

    #region 属性
    /// <summary>
    /// Mode values stored in HouseType. The SetUIData and SetUIDataModifyInfo overloads set it, and
    /// the editor and complete buttons branch on it; it starts as HOUSETYPE.
    /// </summary>
    private const int HOUSETYPE = 2;
    private const int SAMPLEHOUSE = 3;
    private float smoting = 1;
    private int HouseType = HOUSETYPE;
    #endregion
}
