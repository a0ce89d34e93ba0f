/*
 * Drives the save-design dialog. It shows a design's location, room layout and areas, lets the
 * user type a name and description, pick styles and a visibility toggle, and choose a cover from a
 * row of downloaded thumbnail buttons. SetUIData fills the widgets and keeps the input record, and
 * GetUIData later merges that record with the edited widgets into a UIDataSaveMyDesign handed to
 * OnClickSaveButtonEvent. Name edits and cover changes update flags in exampleHouseData and call
 * JudgeFinishConditon, which recolours and enables or disables the save button. Image records
 * arriving through the AddNewEffectImage event are queued and downloaded the next time the panel
 * is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GalbeZo;
using PelteVio;
using UnityEngine.UI;
using MelviVex;
using UnityEngine.EventSystems;
using TorlaDex.Components;
using TorlaDex;
using _jsonData = MelviVex._jsonData;
namespace TorlaDex.Components.Complex
{
    /// <summary>
    /// Flat record of a design as passed on save: every field is a string except styles and
    /// outhouseType, and visibility is kept as the text "1" or "0" in is_public.
    /// </summary>
    public class UIDataSaveMyDesign : UIDateBase
    {
        public string designName;
        public string imageURL;
        public string[] styles;
        public string region_province;
        public string region_city;
        public string region_country;
        public string housing_estate;
        public string pattern_bedroom;
        public string pattern_livingroom;
        public string pattern_toilet;
        public string pattern_kitchen;
        public string area;
        public string area_comprising;
        public string is_public;
        public string specification_design;
        public int outhouseType;

        /// <summary>
        /// Only "1" reads true, so "0", null or any other text reads false; setting it writes "1"
        /// or "0".
        /// </summary>
        public bool IsPublic
        {
            get
            {
                return is_public == "1";
            }
            set
            {
                is_public = value ? "1" : "0";
            }
        }

        /// <summary>
        /// Checks the record passed in, not this instance. It returns false as soon as any of these
        /// is null or empty: name, cover URL, the three region parts, housing estate, the four room
        /// counts or is_public. Styles, area, area_comprising, specification_design and
        /// outhouseType are not checked.
        /// </summary>
        public bool IsVaild(UIDataSaveMyDesign _data)
        {
            if (string.IsNullOrEmpty(_data.designName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.imageURL))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.region_province))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.region_city))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.region_country))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.housing_estate))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.pattern_bedroom))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.pattern_livingroom))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.pattern_kitchen))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.pattern_toilet))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_data.is_public))
            {
                return false;
            }
            return true;
        }
    }
    public class SaveMyDesignPanel : GalbevelUIComponent, IEventSystemHandler, IPointerClickHandler
    {
        /// <summary>
        /// Plain delegates raised by the camera and close handlers before their own work; unlike
        /// the events below, any code can also assign them directly.
        /// </summary>
        public Action OnClickCameraButtonEvent;
        public Action OnClickCloseButtonEvent;

        /// <summary>
        /// Receives the record built by GetUIData; OnClick_SaveButton builds it only when this has
        /// a subscriber.
        /// </summary>
        public event Action<UIDataSaveMyDesign> OnClickSaveButtonEvent;

        //自定义事件设计目的：Panel页面中有的地方想实现打开标签功能，而调用Panel的代码放在UIStart中会报异常。
        public event EventHandler<TempInfo> OnClickItemEvent;

        public GalbevelUIButton closeBtn;//右上角的关闭按钮

        public InputField inputDesignName;//输入设计名称

        public GameObject dropdownStyle;//设置设计风格
        public string[] styles;//设置风格
        public Text insideSpace;//室内面积

        public Toggle publishTog;//副本发布
        public Toggle privateTog;//私密设计

        public InputField designDescription;//设计描述

        public GalbevelUIButton saveBtn;//右下角的保存按钮

        public GalbevelUIButton template_itemButton_prefab;//示例房间的模板

        public GalbevelUIPanel content_panel;

        public GalbevelUIPanel scrollrectpanel;

        private bool isEnter = false;

        public Scrollbar scrollbar;

        public GalbevelUIButton specialCameraButton;

        bool flag = false;

        public Color canSaveColor;
        public Color notCanSaveColor;

        public DropdownCheckbox dropdownStyles;

        /// <summary>
        /// Holds this panel's flags for the save conditions. It is created in InitUI, so handlers
        /// that write to it must not run before InitUI.
        /// </summary>
        SaveExampleHouseDataVaild exampleHouseData = null;

        /// <summary>
        /// Static, so one selected thumbnail is shared by every instance of this panel; it is the
        /// button whose template_selectImageState child is shown.
        /// </summary>
        private static GalbevelUIButton lastBtn = null;//上次点击的按钮

        String coverImageUrl;
        /// <summary>
        /// Every set, even to the same value, raises OnChanged_imageURL with null args, which
        /// updates hasCoverImage and the save button state.
        /// </summary>
        public String CoverImageUrl
        {
            get
            {
                return coverImageUrl;
            }
            set
            {
                coverImageUrl = value;
                if (OnChanged_imageURL != null)
                {
                    OnChanged_imageURL(this, null);
                }
            }
        }

        public static SaveMyDesignPanel CreateByThem(Transform parent, string them = null)
        {
            return GalbevelUIBehaviour.CreateByThem<SaveMyDesignPanel>(parent, them);
        }

        //内部界面数据
        public Text regionInfoText; //小区所在地信息
        public Text housingestateNameText;  //小区名
        public Text bedRoominfo;    //户型
        public Text areaInfoText;   //建筑有效面积

        /// <summary>
        /// Image records received from the event; OnEnable turns them into downloads and empties
        /// the list.
        /// </summary>
        private List<_jsonData.JsonImage> DelayLoadImageList;
        private List<Texture2D> allTex2d = new List<Texture2D>();
        private String backImageName;
        /// <summary>
        /// Last clicked thumbnail, stored by onclick_muiButton.
        /// </summary>
        GalbevelUIButton button;
        /// <summary>
        /// Region text built in SetUIData from the non-empty parts.
        /// </summary>
        private string tempstr;

        /// <summary>
        /// 初始化UI界面
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();

            // Handlers are attached here, once per InitUI call; a second call would attach each of
            // them again.
            saveBtn.OnPointerClickEvent += OnClick_SaveButton;
            content_panel.OnPointerEnterEvent += content_panel_OnPointerEnterEvent;
            content_panel.OnPointerExitEvent += content_panel_OnPointerExitEvent;
            specialCameraButton.OnPointerClickEvent += OnClick_CameraButton;

            closeBtn.OnPointerClickEvent += OnClick_CloseButton;

            // This must exist before the first JudgeFinishConditon below and before any name edit
            // or cover change, because all of them write its flags.
            exampleHouseData = new SaveExampleHouseDataVaild();

            //获取输入框数据
            inputDesignName.onValueChanged.AddListener((String a) =>
            {
                // Every text change re-checks the trimmed name and refreshes the save button.
                LockInputDesignName(inputDesignName);
                return;
            });

            //获取封面图片并校验是否为null
            OnChanged_imageURL += SaveMyDesignPanel_OnChanged_imageURL;

            // Sets the starting button colour and enabled state; with no name and no cover
            // GetUIDataInfo is false, so the result then rests on exampleHouseData.IsValid()
            // alone.
            JudgeFinishConditon();

            //请求作品图片信息
            DelayLoadImageList = new List<_jsonData.JsonImage>();

            // OnDestroy removes this registration again.
            PelteVio.PelteVio.RegisterEvent(ConstEventName.AddNewEffectImage, OnAddNewImageJson);

        }

        public event EventHandler OnChanged_imageURL;

        /// <summary>
        /// A null or empty URL clears hasCoverImage and anything else sets it; both paths then
        /// refresh the save button.
        /// </summary>
        private void SaveMyDesignPanel_OnChanged_imageURL(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(CoverImageUrl))
            {
                Debug.Log(CoverImageUrl);
                exampleHouseData.hasCoverImage = false;
                JudgeFinishConditon();
            }
            else
            {
                exampleHouseData.hasCoverImage = true;
                JudgeFinishConditon();
            }
        }

        /// <summary>
        /// 获取输入的设计名称，并判断其是否为空
        /// </summary>
        /// <param name="input"></param>
        public void LockInputDesignName(InputField input)
        {
            // Trimming makes a name of only spaces count as empty: "  " gives length 0, clears
            // hasName and logs an error, and saving then stays enabled only if
            // exampleHouseData.IsValid() passes.
            String str = input.text.Trim();

            if (str.Length > 0)
            {
                exampleHouseData.hasName = true;
                JudgeFinishConditon();
            }
            else if (str.Length == 0)
            {
                exampleHouseData.hasName = false;
                JudgeFinishConditon();
                Debug.LogError("输入的设计名称不能为空");
            }
        }


        /// <summary>
        /// 获取示例房间数据并加载
        /// </summary>
        public void OnEnable()
        {
            Debug.Log("OnEnable: " + DelayLoadImageList.Count);
            // Coroutines can only run on an active object, so queued records are downloaded here.
            // An empty queue returns early.
            if (DelayLoadImageList != null)
            {
                int count = DelayLoadImageList.Count;
                if (count == 0)
                {
                    return;
                }
                List<String> Url = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    Url.Add(DelayLoadImageList[i].image_small);
                }
                // The small-image URLs are copied into a new array first, so clearing the list
                // right after does not affect the running download.
                StartCoroutine(LoadImage(Url.ToArray()));

                DelayLoadImageList.Clear();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Debug.Log("SaveMyDesignPanel.OnDestroy!!!");
            PelteVio.PelteVio.UnregisterEvent(ConstEventName.AddNewEffectImage, OnAddNewImageJson);
        }

        public void OnAddNewImageJson(object _obj)
        {
            // The payload is cast directly, so a payload of another type throws
            // InvalidCastException. The record is only queued here; the download waits for
            // OnEnable.
            _jsonData.JsonImage newImageJson = (_jsonData.JsonImage)_obj;
            if (this.DelayLoadImageList == null)
            {
                this.DelayLoadImageList = new List<_jsonData.JsonImage>();
            }
            this.DelayLoadImageList.Add(newImageJson);
        }

        /// <summary>
        /// 根据获取的图片URL去reources.api下载图片
        /// </summary>
        /// <param name="image_URL"></param>
        /// <returns></returns>
        IEnumerator LoadImage(String[] image_URL)
        {
            // Downloads one URL at a time, and each success becomes a thumbnail button under
            // content_panel. A failed download is skipped without a button, and only index 0 can
            // become the default cover, so if the first URL fails no cover is preselected.
            for (int i = 0; i < image_URL.Length; i++)
            {
                Debug.Log("Load Image : " + image_URL[i]);
                WWW www = new WWW(image_URL[i]);
                yield return www;
                if (www.error == null && www.isDone)
                {
                    Texture2D t = www.texture;
                    Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));

                    GalbevelUIButton itemprefab = Instantiate(template_itemButton_prefab);
                    itemprefab.transform.SetParent(content_panel.transform);
                    itemprefab.transform.localScale = Vector3.one;
                    itemprefab.transform.GetComponent<Image>().sprite = sprite;
                    // A component's name is its GameObject's name, so the button object is renamed
                    // to its source URL; onclick_muiButton and the cover logic read the URL back
                    // from there.
                    itemprefab.transform.GetComponent<Image>().name = image_URL[i];
                    itemprefab.gameObject.layer = LayerMask.NameToLayer("UI");
                    itemprefab.OnPointerClickEvent += onclick_muiButton;
                    // Moves the camera button behind every added thumbnail, so it stays last in
                    // the row.
                    specialCameraButton.transform.SetAsLastSibling();

                    // The first loaded image becomes the selected cover: the marker on the
                    // previous lastBtn is hidden, and this button's marker is shown.
                    if (i == 0 && itemprefab != null)
                    {
                        Debug.Log("初始化数据");
                        if (lastBtn != null)
                        {
                            lastBtn.transform.FindChild("template_selectImageState").gameObject.SetActive(false);
                        }
                        lastBtn = itemprefab;
                        GameObject j = itemprefab.transform.FindChild("template_selectImageState").gameObject;
                        if (j != null)
                        {
                            j.gameObject.SetActive(true);
                            //封面缩略图URL
                            CoverImageUrl = itemprefab.GetComponent<Image>().name;
                            {
                                // Applies the null-or-empty rule to hasCoverImage directly and
                                // refreshes the button, after the CoverImageUrl setter has already
                                // raised OnChanged_imageURL.
                                if (string.IsNullOrEmpty(CoverImageUrl))
                                {
                                    Debug.Log(CoverImageUrl);
                                    exampleHouseData.hasCoverImage = false;
                                    JudgeFinishConditon();
                                }
                                else
                                {
                                    exampleHouseData.hasCoverImage = true;
                                    JudgeFinishConditon();
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError("数据有误");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets up a button the same way as the array version, but never selects it or changes the
        /// cover.
        /// </summary>
        IEnumerator LoadImage(String image_URL)
        {
            WWW www = new WWW(image_URL);
            yield return www;
            if (www.error == null && www.isDone)
            {
                Texture2D t = www.texture;
                Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
                GalbevelUIButton itemprefab = Instantiate(template_itemButton_prefab);
                itemprefab.transform.SetParent(content_panel.transform);
                itemprefab.transform.localScale = Vector3.one;
                itemprefab.transform.GetComponent<Image>().sprite = sprite;
                itemprefab.transform.GetComponent<Image>().name = image_URL;
                itemprefab.gameObject.layer = LayerMask.NameToLayer("UI");
                itemprefab.OnPointerClickEvent += onclick_muiButton;
                specialCameraButton.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Base names of .jpg files gathered by GetDirectoryLength; it is never cleared, so
        /// repeated calls add the same names again.
        /// </summary>
        private List<string> list = new List<string>();

        /// <summary>
        /// 从本地加载图片文件并显示
        /// </summary>
        /// <param name="imageList"></param>
        /// <returns></returns>
        IEnumerator LoadAssetsFromLocal(List<string> imageList)
        {
            // Each name is read as a .jpg from a fixed local folder through a file URL. Here the
            // button object is named after the file name, so the cover taken from the first image
            // is that base name, not a full URL.
            for (int i = 0; i < imageList.Count; i++)
            {
                WWW www = new WWW("file://D:\\\\Sprite\\" + imageList[i] + ".jpg");
                yield return www;
                if (www.error == null && www.isDone)
                {
                    Texture2D t = www.texture;
                    Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));

                    GalbevelUIButton itemprefab = Instantiate(template_itemButton_prefab);
                    itemprefab.name = imageList[i];
                    itemprefab.transform.SetParent(content_panel.transform);
                    itemprefab.transform.localScale = Vector3.one;
                    itemprefab.transform.GetComponent<Image>().sprite = sprite;
                    itemprefab.gameObject.layer = LayerMask.NameToLayer("UI");
                    itemprefab.OnPointerClickEvent += onclick_muiButton;

                    if (i == 0 && itemprefab != null)
                    {
                        // The first loaded button becomes lastBtn and shows its marker; the marker
                        // of any earlier lastBtn is left as it is.
                        lastBtn = itemprefab;
                        Debug.Log("初始化数据");
                        GameObject j = itemprefab.transform.FindChild("template_selectImageState").gameObject;
                        if (j != null)
                        {
                            j.gameObject.SetActive(true);
                            //封面缩略图URL
                            CoverImageUrl = itemprefab.GetComponent<Image>().name;
                            {
                                if (string.IsNullOrEmpty(CoverImageUrl))
                                {
                                    exampleHouseData.hasCoverImage = false;
                                    JudgeFinishConditon();
                                }
                                else
                                {
                                    exampleHouseData.hasCoverImage = true;
                                    JudgeFinishConditon();
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("数据有误");
                        }
                    }
                    Debug.Log("load data frome local succeed...");
                    specialCameraButton.transform.SetAsLastSibling();
                }
            }
        }

        String url = @"D:\Sprite";
        public void GetDirectoryLength(string dirPath)
        {
            // A missing folder returns without change. Otherwise each .jpg directly in the folder
            // loses only its last extension, e.g. "room.v2.jpg" becomes "room.v2".
            if (!Directory.Exists(dirPath))
                return;
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            FileInfo[] fil = dir.GetFiles("*.jpg");
            for (int i = 0; i < fil.Length; i++)
            {
                string fileName = fil[i].Name;
                string imageName = fileName.Remove(fileName.LastIndexOf("."));
                list.Add(imageName);
            }
        }
        private void content_panel_OnPointerExitEvent(object sender, EventArgs e)
        {
            flag = false;
        }

        private void content_panel_OnPointerEnterEvent(object sender, EventArgs e)
        {
            Debug.Log("鼠标进入 childCount=" + content_panel.transform.childCount);
            // Six or fewer children fit without scrolling, so the scrollbar is hidden and
            // ScrollRect disabled; with seven or more, both are enabled. This runs on each pointer
            // enter, so thumbnails added since the last enter count from then on.
            if (content_panel.transform.childCount <= 6)
            {
                scrollrectpanel.transform.FindChild("Scrollbar").gameObject.SetActive(false);
                scrollrectpanel.transform.GetComponent<ScrollRect>().enabled = false;
                flag = false;
            }
            else
            {
                scrollrectpanel.transform.FindChild("Scrollbar").gameObject.SetActive(true);
                scrollrectpanel.transform.GetComponent<ScrollRect>().enabled = true;
                flag = true;
            }
        }

        /// <summary>
        /// 点击按钮示例房间按钮
        /// </summary>
        /// <param name="sender"></param>
        private void onclick_muiButton(object sender, EventArgs e)
        {
            // The sender must be a GalbevelUIButton; otherwise button is null and the FindChild
            // call throws.
            button = sender as GalbevelUIButton;
            // Both branches end with the clicked button's marker on and turn off only another
            // button's marker, so clicking the selected thumbnail again keeps it selected instead
            // of toggling it.
            if (lastBtn == button)
            {
                button.transform.FindChild("template_selectImageState").gameObject.SetActive(true);
            }
            else if (lastBtn != button)
            {
                if (lastBtn != null)
                {
                    lastBtn.transform.FindChild("template_selectImageState").gameObject.SetActive(false);
                }
                button.transform.FindChild("template_selectImageState").gameObject.SetActive(true);
            }
            lastBtn = button;
            // The marker was just switched on, so the cover becomes the button's object name,
            // which is the URL stored by LoadImage; the setter then refreshes hasCoverImage and
            // the save button.
            if (button.transform.FindChild("template_selectImageState").gameObject.activeSelf)
            {
                CoverImageUrl = button.GetComponent<Image>().name;
            }
            else
            {
                CoverImageUrl = null;
            }
            Debug.Log(CoverImageUrl);
        }

        /// <summary>
        /// 点击保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnClick_SaveButton(object sender, EventArgs e)
        {
            Debug.Log("点击了样板间UI的保存按钮");
            // Nothing is built without a subscriber, and the record is passed on as built, without
            // calling IsVaild.
            if (OnClickSaveButtonEvent != null)
            {
                var uiData = GetUIData();
                OnClickSaveButtonEvent(uiData);
            }
        }

        /// <summary>
        /// 点击关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnClick_CloseButton(object sender, EventArgs e)
        {
            // The callback runs first, then the dialog is destroyed by its resource name with no
            // delay; Update and the snapshot callbacks use the same name.
            if (OnClickCloseButtonEvent != null)
            {
                OnClickCloseButtonEvent();
            }
            PelteVio.GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(green)", 0f);
        }

        /// <summary>
        /// The input record from SetUIData. GetUIData copies region, estate, rooms and area from
        /// it, so SetUIData must be called first or GetUIData throws NullReferenceException.
        /// </summary>
        UIDataInSaveDesin saveTempdata;

        /// <summary>
        /// 设置作品内部信息数据，并显示
        /// </summary>
        /// <param name="saveData"></param>
        public void SetUIData(UIDataInSaveDesin saveData)
        {
            saveTempdata = saveData;
            inputDesignName.text = saveData.designName;

            // Starts the thumbnail downloads; the first one that succeeds becomes the default
            // cover.
            StartCoroutine(LoadImage(saveData.images));

            if (saveData.styles != null)
            {
                Debug.Log("saveData.styles is not null!");
                for (int i = 0; i < saveData.styles.Length; i++)
                {
                    Debug.Log("添加风格: " + saveData.styles[i]);
                    // Each style is added to SelectedStyleList and also passed to SetUIData with
                    // true.
                    dropdownStyles.SelectedStyleList.Add(saveData.styles[i]);
                    dropdownStyles.SetUIData(saveData.styles[i], true);
                }
            }

            // This chain joins the non-empty region parts with "/" in the order province, city,
            // country; e.g. province "P", empty city and country "C" give "P/C", and three empty
            // parts give a null text.
            if (!string.IsNullOrEmpty(saveData.region_province) && string.IsNullOrEmpty(saveData.region_city) && string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_province;
            }
            //市
            else if (string.IsNullOrEmpty(saveData.region_province) && !string.IsNullOrEmpty(saveData.region_city) && string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_city;
            }
            //区
            else if (string.IsNullOrEmpty(saveData.region_province) && string.IsNullOrEmpty(saveData.region_city) && !string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_country;
            }
            //省、市
            else if (!string.IsNullOrEmpty(saveData.region_province) && !string.IsNullOrEmpty(saveData.region_city) && string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_province + "/" + saveData.region_city;
            }
            //省、区
            else if (!string.IsNullOrEmpty(saveData.region_province) && string.IsNullOrEmpty(saveData.region_city) && !string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_province + "/" + saveData.region_country;
            }
            //市、区
            else if (string.IsNullOrEmpty(saveData.region_province) && !string.IsNullOrEmpty(saveData.region_city) && !string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_city + "/" + saveData.region_country;
            }
            //省、市、区
            else if (!string.IsNullOrEmpty(saveData.region_province) && !string.IsNullOrEmpty(saveData.region_city) && !string.IsNullOrEmpty(saveData.region_country))
            {
                tempstr = saveData.region_province + "/" + saveData.region_city + "/" + saveData.region_country;
            }
            else
            {
                tempstr = null;
            }
            regionInfoText.text = tempstr;
            housingestateNameText.text = saveData.housing_estate;
            // Each room count goes through DigitalcaseconversionTool.UpperWord and is followed by
            // its unit character, giving one line in the order bedroom, living room, kitchen,
            // toilet.
            bedRoominfo.text = DigitalcaseconversionTool.UpperWord(saveData.pattern_bedroom)
                               + "室" + DigitalcaseconversionTool.UpperWord(saveData.pattern_livingroom)
                                 + "厅" + DigitalcaseconversionTool.UpperWord(saveData.pattern_kitchen)
                                   + "厨" + DigitalcaseconversionTool.UpperWord(saveData.pattern_toilet)
                                     + "卫";
            // The building area shows area while insideSpace shows area_comprising; GetUIData
            // later reads area_comprising back from insideSpace.
            areaInfoText.text = saveData.area;
            insideSpace.text = saveData.area_comprising;
            // These write the current toggle state into the input record rather than setting the
            // toggles from it; if both toggles are on, private wins because it is checked last.
            if (publishTog.isOn)
            {
                saveData.IsPublic = true;
            }
            if (privateTog.isOn)
            {
                saveData.IsPublic = false;
            }
            designDescription.text = saveData.specification_design;
        }
        public UIDataSaveMyDesign GetUIData()
        {
            // Builds a new record on each call from the current widgets (name, cover, styles,
            // inside area, description, visibility) plus the record stored by SetUIData for
            // location, rooms and area.
            UIDataSaveMyDesign saveData = new UIDataSaveMyDesign();

            saveData.designName = inputDesignName.text;

            saveData.imageURL = CoverImageUrl;

            // Styles come from the DropdownCheckbox on dropdownStyle, not from dropdownStyles; a
            // null list leaves styles null, and the sized array is replaced at once by ToArray.
            List<String> stylesData = dropdownStyle.GetComponent<DropdownCheckbox>().GetUIStylesData();
            if (stylesData != null)
            {
                saveData.styles = new string[stylesData.Count];

                saveData.styles = stylesData.ToArray();
            }
            Debug.Log("saveData.styles: " + saveData.styles);

            saveData.region_province = saveTempdata.region_province;
            saveData.region_city = saveTempdata.region_city;
            saveData.region_country = saveTempdata.region_country;

            saveData.housing_estate = saveTempdata.housing_estate;

            saveData.pattern_bedroom = saveTempdata.pattern_bedroom;
            saveData.pattern_livingroom = saveTempdata.pattern_livingroom;
            saveData.pattern_kitchen = saveTempdata.pattern_kitchen;
            saveData.pattern_toilet = saveTempdata.pattern_toilet;

            saveData.area = saveTempdata.area;
            saveData.area_comprising = insideSpace.text;

            // Private wins if both toggles are on; with neither on, is_public stays null, which
            // IsVaild rejects.
            if (publishTog.isOn)
            {
                saveData.IsPublic = true;
                saveData.is_public = "1";
            }
            if (privateTog.isOn)
            {
                saveData.IsPublic = false;
                saveData.is_public = "0";
            }
            saveData.specification_design = designDescription.text;
            return saveData;
        }

        /// <summary>
        /// 点击相机按钮，进行截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnClick_CameraButton(object sender, EventArgs e)
        {
            Debug.Log("点击了相机按钮");
            if (OnClickCameraButtonEvent != null)
            {
                OnClickCameraButtonEvent();
            }
            // The panel is hidden right after the snapshot is requested. Either callback
            // reactivates it by name, and OnEnable then loads any image records queued while it
            // was hidden.
            Api.SnapShot(OnFinishSaveImage, OnCancelSaveImage);
            gameObject.SetActive(false);
        }
        public void OnFinishSaveImage()
        {  
            // Finishing and cancelling the snapshot do the same thing: find the dialog by name and
            // reactivate it, or log when it is not found.
            GameObject UIobj = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)");
            if (UIobj != null)
            {
                UIobj.SetActive(true);
            }
            else
            {
                Debug.Log("Can not find UI : PelteVio.PathConst.SaveHouseDesignUI ");
            }
        }
        public void OnCancelSaveImage()
        {
            GameObject UIobj = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)");
            if (UIobj != null)
            {
                UIobj.SetActive(true);
            }
            else
            {
                Debug.Log("Can not find UI : PelteVio.PathConst.SaveHouseDesignUI ");
            }
        }

        //判断获取的信息能否满足保存样板间的条件
        public void JudgeFinishConditon()
        {
            // Either condition enables saving: exampleHouseData.IsValid(), or GetUIDataInfo,
            // meaning a trimmed name and a cover URL that are both non-empty. Otherwise the button
            // takes notCanSaveColor and its GalbevelUIButton component is disabled.
            if (exampleHouseData.IsValid() || GetUIDataInfo())
            {
                saveBtn.GetComponent<Image>().color = canSaveColor;
                saveBtn.GetComponent<GalbevelUIButton>().enabled = true;
            }
            else
            {
                Debug.Log("目前不能满足条件，不能保存");
                saveBtn.GetComponent<Image>().color = notCanSaveColor;
                saveBtn.GetComponent<GalbevelUIButton>().enabled = false;
            }
        }

        /// <summary>
        /// Re-checks every f seconds until the coroutine is stopped or its object is disabled; e.g.
        /// f = 0.5 checks twice a second.
        /// </summary>
        IEnumerator CheckIsCondition(float f)
        {
            while (true)
            {
                JudgeFinishConditon();
                yield return new WaitForSeconds(f);
            }
        }

        public override void Update()
        {
            // On each left-button press, this raycasts from the mouse position through all
            // raycasters to decide whether the click landed on this panel.
            if (Input.GetMouseButtonDown(0))
            {
                //获取点击的事件，看看自身是否被点击了，点击后返回的GameObject是否为自身
                PointerEventData data = new PointerEventData(EventSystem.current);

                //设置点击坐标  
                data.position = Input.mousePosition;
                //附加物理光线投射器组件  
                foreach (Camera c in Camera.allCameras)
                {
                    // Each camera gets a PhysicsRaycaster through GetOrAddComponent, so RaycastAll
                    // can also report 3D scene objects; this is repeated on every click.
                    c.gameObject.GetOrAddComponent<PhysicsRaycaster>();
                }

                List<RaycastResult> list = new List<RaycastResult>();
                //投射一条光线，光线碰撞的事件添加在集合中

                EventSystem.current.RaycastAll(data, list);

                bool closeUI = false;

                foreach (RaycastResult r in list)
                {
                    // closeUI becomes true when the callback is given this panel's GameObject for
                    // some hit, i.e. the click landed on the panel. The dialog is destroyed only
                    // when it stays false, so a click with no hits at all also closes it.
                    r.gameObject.ForEachParent(obj =>
                    {
                        if (obj == this.gameObject)
                        {
                            //点击的是本窗体
                            closeUI = true;
                        }
                    });
                }
                if (!closeUI)
                {
                    Debug.Log("点击的是空白区域，关闭当前UI界面");
                    PelteVio.GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(green)", 0f);
                }
            }
        }

        //判断设计名称和封面图片是否为空
        public bool GetUIDataInfo()
        {
            // Reads the widgets directly instead of the exampleHouseData flags; a name of only
            // spaces fails.
            if (string.IsNullOrEmpty(inputDesignName.text.Trim()))
            {
                return false;
            }
            if (string.IsNullOrEmpty(CoverImageUrl))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Event data for OnClickItemEvent, carrying a single string.
        /// </summary>
        public class TempInfo : EventArgs
        {
            public String str;
        }
    }
}
