/*
 * Collects the details of a house layout design in a dialog, gates its save button and hands the
 * result to the caller. UIDataOutSavePaintHouseDataPanel is the plain record that is passed out,
 * and it carries its own field check. The parameterless InitUI wires the buttons, the address
 * picker and the input listeners. Each change sets a flag in a SavePaintHouseDataValid instance
 * and calls ModifyFinish, which colours and enables the save button. The InitUI overload prefills
 * the fields from a house type and loads the cover image. Saving passes GetUIData to
 * OnClickSavaButtonEvent, while the close button or a click outside the panel invokes
 * OnClickCloseButtonEvent and destroys the dialog by name.
 */
using TorlaDex.Components.Complex;
using TorlaDex;
using PelteVio;
using System.IO;
using System;
using MelviVex;
using MelviVex._jsonData;
using UnityEngine;

namespace TorlaDex.Components.Complex
{
    /// <summary>
    /// Record built by GetUIData and passed to OnClickSavaButtonEvent. Room counts and areas are
    /// kept as the raw input strings, not as parsed numbers.
    /// </summary>
    public class UIDataOutSavePaintHouseDataPanel : UIDateBase
    {
        /// <summary>
        /// 楼盘名
        /// </summary>

        public string houseName;
        /// <summary>
        /// 图片路径
        /// </summary>

        public string imageURL;
        /// <summary>
        /// 省份名称
        /// </summary>
        public string regionProvince;
        /// <summary>
        /// 城市
        /// </summary>

        public string regionCity;
        /// <summary>
        /// 区域
        /// </summary>

        public string regionArea;
        /// <summary>
        /// 小区
        /// </summary>

        public string regionCommunity;
        /// <summary>
        /// 室的数量
        /// </summary>

        public string numBedroom;
        /// <summary>
        /// 厅的数量
        /// </summary>
        public string numLivingroom;
        /// <summary>
        /// 卫生间的数量
        /// </summary>
        public string numToilet;
        /// <summary>
        /// 厨房的数量
        /// </summary>
        public string numKitchen;
        /// <summary>
        /// 面积
        /// </summary>
        public string areaBuild;
        /// <summary>
        /// 内部面积
        /// </summary>
        public string areaHouseInside;
        /// <summary>
        /// Raw visibility code, and IsPublic reads only "1" as true. GetUIData stores "1" for
        /// public and "2" for private, so the stored value is not limited to "0" and "1".
        /// </summary>
        public string isPublic;
        public bool IsPublic {
            get { return isPublic == "1"; }
            // Writing false stores "0", but GetUIData overwrites it with "2" right after, so the
            // setter's value does not survive there.
            set { isPublic = (value) ? "1" : "0"; }
        }
        public string specification;
        public string missingInfo;
        /// <summary>
        /// Checks the fields of the record passed in, not of this instance, in a fixed order, and
        /// stops at the first empty one, writing its message into this instance's missingInfo. The
        /// name message replaces missingInfo while the later messages append to it. areaBuild,
        /// areaHouseInside and specification are not checked. Example: a record with every field
        /// set except regionCity returns false and leaves the city message in missingInfo.
        /// </summary>
        public bool IsValid(UIDataOutSavePaintHouseDataPanel data)
        {
            if (string.IsNullOrEmpty(data.houseName))
            {
                missingInfo = "户型名称数据是空/";
                return false;
            }
            if (string.IsNullOrEmpty(data.imageURL))
            {
                missingInfo += "图片路径错误/";
                return false;
            }
            if (string.IsNullOrEmpty(data.regionProvince))
            {
                missingInfo += "省份信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.regionCity))
            {
                missingInfo += "市信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.regionArea))
            {
                missingInfo += "区的信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.regionCommunity))
            {
                missingInfo += "小区的想信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.numBedroom))
            {
                missingInfo += "室的信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.numLivingroom))
            {
                missingInfo += "厅的信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.numKitchen))
            {
                missingInfo += "厨房的信息缺失/";
                return false;
            }
            if (string.IsNullOrEmpty(data.numToilet))
            {
                missingInfo += "卫生间的信息缺失/";
                return false;
            }
            // isPublic is still null when neither toggle was on in GetUIData, so a record built in
            // that state fails here.
            if (string.IsNullOrEmpty(data.isPublic))
            {
                missingInfo += "属性的信息缺失/";
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Dialog component for saving a layout design. Its widgets are inspector-assigned fields that
    /// must all be set before InitUI, and it raises the save and close callbacks.
    /// </summary>
    public class SavePaintHouseDataPanel : GalbevelUIComponent, UnityEngine.EventSystems.IPointerClickHandler
    {
        #region 内部私有变量

        #endregion
        #region UI界面上的现实组件
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public GalbevelUIButton closeBtn;
        /// <summary>
        /// 设计名称输入框
        /// </summary>
        public UnityEngine.UI.InputField inputDesignName;
        /// <summary>
        /// 户型图
        /// </summary>
        public UnityEngine.UI.Image coverImage;
        /// <summary>
        /// 室
        /// </summary>
        public UnityEngine.UI.InputField bedRoom;
        /// <summary>
        /// 厅
        /// </summary>
        public UnityEngine.UI.InputField livingRoom;
        /// <summary>
        /// 厨房
        /// </summary>
        public UnityEngine.UI.InputField kitchen;
        /// <summary>
        /// 卫生间
        /// </summary>
        public UnityEngine.UI.InputField toilet;
        /// <summary>
        /// 地址输入框
        /// </summary>
        public GalbevelUIAddressInputField_china selectinfo;
        /// <summary>
        /// 小区
        /// </summary>
        public UnityEngine.UI.InputField housing_estate;
        /// <summary>
        /// 建筑面积
        /// </summary>
        public UnityEngine.UI.InputField bulidingArea;
        /// <summary>
        /// 套内面积，点击获取
        /// </summary>
        public UnityEngine.UI.Text insideSpace;
        /// <summary>
        /// 发布到家居大厅
        /// </summary>
        public UnityEngine.UI.Toggle publishTog;
        /// <summary>
        /// 设计师私有
        /// </summary>
        public UnityEngine.UI.Toggle privateTog;
        /// <summary>
        /// 设计描述
        /// </summary>
        public UnityEngine.UI.InputField designDescription;
        /// <summary>
        /// 保存按钮
        /// </summary>
        public GalbevelUIButton saveBtn;
        /// <summary>
        /// 保存按钮可点击颜色
        /// </summary>
        public Color canSaveColor;
        /// <summary>
        /// 保存按钮不可点击颜色
        /// </summary>
        public Color notCanSaveColor;
        /// <summary>
        /// Acts as a dismiss layer for the address dropdown: it is shown while the dropdown is
        /// open, and clicking it vanishes the dropdown and hides the button again.
        /// </summary>
        public UnityEngine.UI.Button changeStatusButton;
        /// <summary>
        /// Holds the per-field completeness flags updated by the input and address listeners. It is
        /// created in the parameterless InitUI, so ModifyFinish and the Lock methods must not run
        /// before that.
        /// </summary>
        private SavePaintHouseDataValid paintHouseData;
        #endregion

        #region 代码中使用的变体
        /// <summary>
        /// Read by GetUIData as imageURL; set from the incoming image path in InitUI.
        /// </summary>
        private string convertImageURL;


        #endregion
        #region 类中事件
        /// <summary>
        /// 调用者需要完成点击之后的事情
        /// </summary>
        public Action<UIDataOutSavePaintHouseDataPanel> OnClickSavaButtonEvent;
        /// <summary>
        /// 调用者完成点击关闭按钮之后的事情
        /// </summary>
        public Action OnClickCloseButtonEvent;
        #endregion



        /// <summary>
        /// Downloads the image with WWW and yields until the request completes. It then wraps the
        /// whole texture in a sprite pivoted at its centre, sets it as the override sprite and
        /// renames the Image object to the URL. On an error it only logs, and the current sprite
        /// stays.
        /// </summary>
        private System.Collections.IEnumerator LoadImage(UnityEngine.UI.Image image, string image_URL)
        {
            WWW www = new WWW(image_URL);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
            }
            else if (www.isDone)
            {
                Texture2D texture = www.texture;

                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                image.name = image_URL;
                image.overrideSprite = sprite;
            }
        }


        /// <summary>
        /// Wraps an already loaded texture in a full-size sprite pivoted at its centre and assigns
        /// it to both sprite and overrideSprite. It then yields once so that it can be started with
        /// StartCoroutine like the URL overload.
        /// </summary>
        private System.Collections.IEnumerator LoadImage(UnityEngine.UI.Image image, Texture2D texture)
        {
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            image.overrideSprite = sprite;
            yield return null;
        }

        #region 界面初始化和数据的获取

        /// <summary>
        /// 初始化UI，这个是上一个界面上的数据传过来，如果是某个户型的数据的话
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="_houseType"></param>
        public void InitUI(UIDataInSavePaintHouseDataPanel inData, MelviVex._jsonData.JsonHouseType _houseType=null)
        {
            // Fields are prefilled only when a house type is given; otherwise they keep their
            // current content, and only the image and the inside area are set below.
            if (_houseType!=null)
            {

                inputDesignName.text = _houseType.name;
                selectinfo.S_province = _houseType.region_province;
                selectinfo.S_city = _houseType.region_city;
                selectinfo.S_count = _houseType.region_area;
                housing_estate.text = _houseType.housing_estate;
                // The room counts are filled only when the house type has an id. With an empty id
                // they keep their current text and an error is logged.
                if (string.IsNullOrEmpty(_houseType.id) == true)
                {
                    Debug.LogError("居室信息都是空的，无法显示");
                }
                else
                {
                    if (!string.IsNullOrEmpty(_houseType.pattern_bedroom))
                    {
                        bedRoom.text = _houseType.pattern_bedroom;
                    }
                    else
                    {
                        // An empty count becomes "0", so the field is non-empty and passes the
                        // trimmed-text checks in GetUIDataInitInfo.
                        bedRoom.text = "0";
                    }
                    if (!string.IsNullOrEmpty(_houseType.pattern_living_room))
                    {
                        livingRoom.text = _houseType.pattern_living_room;
                    }
                    else
                    {
                        livingRoom.text = "0";
                    }
                    if (!string.IsNullOrEmpty(_houseType.pattern_kitchen))
                    {
                        kitchen.text = _houseType.pattern_kitchen;
                    }
                    else
                    {
                        kitchen.text = "0";
                    }
                    if (!string.IsNullOrEmpty(_houseType.pattern_toilet))
                    {
                        toilet.text = _houseType.pattern_toilet;
                    }
                    else
                    {
                        toilet.text = "0";
                    }

                }
                bulidingArea.text = _houseType.area;
                // Only the matching toggle is switched on here; the other toggle is not turned
                // off.
                if (_houseType.IsPublic == true)
                {
                    publishTog.isOn = true;
                }
                else
                {
                    privateTog.isOn = true;
                }
                designDescription.text = _houseType.specification_design;
            }


            //图片竟然两种方式显示
            convertImageURL = inData.imagePath;
            // convertImageURL takes imagePath even when a texture is supplied, so GetUIData
            // reports the path whichever way the cover is shown. A non-null texture is used
            // directly, and otherwise the image is downloaded from the path.
            if (inData.imageTexture == null)
            {
                StartCoroutine(LoadImage(coverImage, inData.imagePath));
            }
            else
            {
                StartCoroutine(LoadImage(coverImage, inData.imageTexture));
            }
            // The inside area is display-only text and always comes from inData, not from the
            // house type.
            insideSpace.text = inData.areaHouseInside;
        }

        /// <summary>
        /// 根据传过来的数据内容，来初始化界面的组件
        /// </summary>
        /// <param name="_data"></param>
        public void InitUIWithData(UIDateBase _data)
        {
            if (_data == null) return;
            if (_data is UIDataInSavePaintHouseDataPanel)
            {
                UIDataInSavePaintHouseDataPanel _uidata = (UIDataInSavePaintHouseDataPanel)_data;
            }
        }
        /// <summary>
        /// 判断数据是否有效
        /// </summary>
        /// <returns></returns>
        public bool GetUIDataInitInfo()
        {
            // Text fields are trimmed, so input made only of whitespace counts as empty, and the
            // three address parts come from the address picker. Building area and description are
            // not required. The method returns true only when every listed field has content.
            if (string.IsNullOrEmpty(inputDesignName.text.Trim())) return false;
            if (string.IsNullOrEmpty(selectinfo.S_province)) return false;
            if (string.IsNullOrEmpty(selectinfo.S_city)) return false;
            if (string.IsNullOrEmpty(selectinfo.S_count)) return false;
            if (string.IsNullOrEmpty(housing_estate.text.Trim())) return false;
            if (string.IsNullOrEmpty(bedRoom.text.Trim())) return false;
            if (string.IsNullOrEmpty(livingRoom.text.Trim())) return false;
            if (string.IsNullOrEmpty(kitchen.text.Trim())) return false;
            if (string.IsNullOrEmpty(toilet.text.Trim())) return false;
            return true;
        }
        /// <summary>
        /// 将界面的数据拼装出来，传递到创建UI的界面
        /// </summary>
        /// <returns></returns>
        public UIDataOutSavePaintHouseDataPanel GetUIData()
        {
            // Takes a snapshot of the current widget values without validating them, so the save
            // button gating in ModifyFinish is the only check before the record reaches the
            // caller.
            UIDataOutSavePaintHouseDataPanel GetUIData = new UIDataOutSavePaintHouseDataPanel();
            GetUIData.houseName = inputDesignName.text;
            GetUIData.imageURL = convertImageURL;
            GetUIData.regionProvince = selectinfo.S_province;
            GetUIData.regionCity = selectinfo.S_city;
            GetUIData.regionArea = selectinfo.S_count;
            GetUIData.regionCommunity = housing_estate.text;
            GetUIData.numBedroom = bedRoom.text;
            GetUIData.numLivingroom = livingRoom.text;
            GetUIData.numKitchen = kitchen.text;
            GetUIData.numToilet = toilet.text;
            GetUIData.areaBuild = bulidingArea.text;
            GetUIData.areaHouseInside = insideSpace.text;

            // The toggles are read in order, so if both are on the private branch wins and
            // isPublic ends as "2". If neither is on, isPublic stays null.
            if (publishTog.isOn)
            {
                GetUIData.IsPublic = true;
                GetUIData.isPublic = "1";
            }
            if (privateTog.isOn)
            {
                GetUIData.IsPublic =false;
                GetUIData.isPublic = "2";
            }

            GetUIData.specification = designDescription.text;
            return GetUIData;
        }
        #endregion

        #region 界面登录和数据的保存处理事件
        /// <summary>
        /// 界面的初始化
        /// </summary>
        public override void InitUI()
        {
            // All subscriptions are made here, and each call to this method adds every handler
            // again.
            base.InitUI();
            //设置关闭按钮的功能
            saveBtn.OnPointerClickEvent += OnClick_SaveButton;
            closeBtn.OnPointerClickEvent += OnClick_CloseButton;
            //选择地址的
            selectinfo.OnDropdownViewOpenedEvent += selectinfo_OnDropdownViewOpenedEvent;
            // Together with the opened handler, this keeps the dismiss button visible only while
            // the address dropdown is open.
            selectinfo.OnDropdownViewClosedEvent += (object sender, EventArgs e) =>
            {
                changeStatusButton.gameObject.SetActive(false);
            };
            changeStatusButton.onClick.AddListener(() =>
            {
                selectinfo.panel_dropdown_view.Vanish();
                changeStatusButton.gameObject.SetActive(false);
                Debug.Log("点击了按钮");
                //关闭选择城市的下拉界面
            });
            // Created before the value listeners are attached and before the final ModifyFinish
            // call, because both read it.
            paintHouseData = new SavePaintHouseDataValid();
            // Assigning InputField.text in code also raises onValueChanged, so fields prefilled
            // after this point update the flags as well.
            inputDesignName.onValueChanged.AddListener((string a) =>
            {

                LockInput(inputDesignName);
            });
            housing_estate.onValueChanged.AddListener((string a) =>
            {
                LockInputEstate(housing_estate);
            });
            bedRoom.onValueChanged.AddListener((string a) =>
            {
                LockInputBed(bedRoom);
            });
            livingRoom.onValueChanged.AddListener((string a) =>
            {
                LockInputLiving(livingRoom);
            });
            kitchen.onValueChanged.AddListener((string a) =>
            {
                LockInputKitchen(kitchen);
            });
            toilet.onValueChanged.AddListener((string a) =>
            {
                LockInputToilet(toilet);
            });

            // Address changes cascade. A new province clears the city and county flags, and a new
            // city clears the county flag, so each lower level has to be picked again.
            selectinfo.OnChanged_Province += selectinfo_OnClick_Province_content;

            selectinfo.OnChanged_City += (object sender, EventArgs e) =>
                {
                    paintHouseData.hasCity = true;
                    paintHouseData.hasCountry = false;
                    ModifyFinish();
                };
            selectinfo.OnChanged_County += (object sender, EventArgs e) =>
                {
                    paintHouseData.hasCountry = true;
                    ModifyFinish();
                };


            // Sets the save button's initial colour and enabled state from whatever the fields
            // hold now.
            ModifyFinish();
        }

        private void selectinfo_OnDropdownViewOpenedEvent(object sender, EventArgs e)
        {
            changeStatusButton.gameObject.SetActive(true);
        }
        /// <summary>
        /// 关闭当前ui界面
        /// </summary>
        /// <param name="sender"></param>
        private void OnClick_CloseButton(object sender, EventArgs e)
        {
            // The caller's callback runs before the dialog is destroyed by its prefab name, and
            // Update runs the same sequence for a click outside the panel.
            if (OnClickCloseButtonEvent != null)
            {
                OnClickCloseButtonEvent();
            }
            GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)", 0.0f);
        }
        /// <summary>
        /// 点击了保存按钮
        /// </summary>
        public void OnClick_SaveButton(object sender, EventArgs e)
        {
            // Nothing is validated here, because the button can only be clicked while ModifyFinish
            // keeps it enabled. With no handler attached, the click only logs.
            Debug.Log("点击了户型图界面的保存按钮");

            if (OnClickSavaButtonEvent != null)
            {
                OnClickSavaButtonEvent(this.GetUIData());
            }
        }


        /// <summary>
        /// 检测判断数据
        /// </summary>
        public void ModifyFinish()
        {
            // Saving is enabled when either the flag set or a direct read of the widgets is
            // complete, so fields filled in code without raising events still count. The Image
            // colour and the enabled state of the GalbevelUIButton component on saveBtn's
            // GameObject are switched together.
            if (paintHouseData.IsValid() || GetUIDataInitInfo())
            {
                
                saveBtn.GetComponent<UnityEngine.UI.Image>().color = canSaveColor;
                saveBtn.GetComponent<GalbevelUIButton>().enabled = true;
            }
            else
            {
                Debug.Log("不满足条件，不能保存");
                saveBtn.GetComponent<UnityEngine.UI.Image>().color = notCanSaveColor;
                saveBtn.GetComponent<GalbevelUIButton>().enabled = false;
            }
        }

        /// <summary>
        /// Overrides the base Start with an empty body, so base.Start does not run for this dialog.
        /// </summary>
        public override void Start()
        {

        }

        /// <summary>
        /// Province handler: a new province invalidates any city and county chosen before it, then
        /// the save state is re-evaluated.
        /// </summary>
        private void selectinfo_OnClick_Province_content(object sender, EventArgs e)
        {
            paintHouseData.hasProvince = true;
            paintHouseData.hasCity = false;
            paintHouseData.hasCountry = false;
            Debug.Log(paintHouseData.hasCity + "   ,  " + paintHouseData.hasCountry);
            ModifyFinish();
        }
        /// <summary>
        /// 锁定设计名称输入内容
        /// </summary>
        /// <param name="input"></param>
        public void LockInput(UnityEngine.UI.InputField input)
        {
            // Shared pattern of the Lock methods: trim the text, set the field's flag to whether
            // any text remains, then re-evaluate the save button. Example: "  " trims to an empty
            // string, so hasName is cleared and an error is logged.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasName = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasName = false;
                ModifyFinish();
                Debug.Log(inputString);
                Debug.LogError("设计名称为空");
            }

        }
        /// <summary>
        /// 锁定小区的状态
        /// </summary>
        /// <param name="input"></param>
        public void LockInputEstate(UnityEngine.UI.InputField input)
        {
            // Same trim-and-flag pattern for the estate field, except that nothing is logged when
            // it becomes empty.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasCommunity = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasCommunity = false;
                ModifyFinish();
            }
        }
        /// <summary>
        /// 锁定室的状态
        /// </summary>
        /// <param name="input"></param>
        public void LockInputBed(UnityEngine.UI.InputField input)
        {

            // Any non-blank text sets the bedroom flag, so the value is not checked to be a
            // number.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasBedroom = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasBedroom = false;
                ModifyFinish();

                Debug.LogError("室的输入信息为空");
            }
        }
        /// <summary>
        /// 厅
        /// </summary>
        /// <param name="input"></param>
        public void LockInputLiving(UnityEngine.UI.InputField input)
        {
            // Same pattern for the living room count, logging an error when the field becomes
            // blank.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasLivingroom = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasLivingroom = false;
                ModifyFinish();
                Debug.LogError("厅的输入信息为空");
            }
        }
        /// <summary>
        /// 厨房
        /// </summary>
        /// <param name="input"></param>
        public void LockInputKitchen(UnityEngine.UI.InputField input)
        {
            // Same pattern for the kitchen count; its flag feeds the same ModifyFinish gate as the
            // others.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasKitchenroom = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasKitchenroom = false;
                ModifyFinish();
                Debug.LogError("厨房的输入信息为空");
            }
        }
        /// <summary>
        ///  锁定卫生间的输入内容
        /// </summary>
        /// <param name="input"></param>
        public void LockInputToilet(UnityEngine.UI.InputField input)
        {
            // Same pattern for the toilet count, which is the last of the four room fields checked
            // by GetUIDataInitInfo.
            string inputString = input.text.Trim();
            if (inputString.Length > 0)
            {
                paintHouseData.hasToiletroom = true;
                ModifyFinish();
                Debug.Log(inputString);
            }
            else if (inputString.Length == 0)
            {
                paintHouseData.hasToiletroom = false;
                ModifyFinish();
                Debug.LogError("卫生间的输入信息为空");
            }
        }
        #endregion


        #region 监测用户的点击事件
        /// <summary>
        /// 如果用户点击了空白的地方，那么发出事件，关闭当前界面
        /// </summary>
        public override void Update()
        {

            // Runs every frame but acts only on the frame in which the left mouse button goes
            // down.
            if (Input.GetMouseButtonDown(0))
            {
                //点击的是空白区域，关闭当前UI界面
                UnityEngine.EventSystems.PointerEventData pointData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
                pointData.position = Input.mousePosition;

                // Gives every enabled camera a PhysicsRaycaster so that RaycastAll can also report
                // hits on 3D colliders, not only on UI.
                foreach (var cam in Camera.allCameras)
                {
                    cam.gameObject.GetOrAddComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
                }
                System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
                UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointData, results);
                // Becomes true when any hit object is matched to this panel's GameObject by the
                // ForEachParent callback, that is, when the click landed on the dialog.
                bool isNeedOpenNewPanel = false;

                foreach (UnityEngine.EventSystems.RaycastResult result in results)
                {
                    result.gameObject.ForEachParent((obj) =>
                        {
                            if (obj == this.gameObject)
                            {
                                isNeedOpenNewPanel = true;
                            }
                        });
                }
                // With no hit on the dialog, including a click that hits nothing at all, the close
                // callback runs and the dialog is destroyed just as in OnClick_CloseButton.
                if (!isNeedOpenNewPanel)
                {
                    Debug.Log("点击的是空白区域，关闭当前UI界面");
                    if (OnClickCloseButtonEvent != null)
                    {
                        OnClickCloseButtonEvent();
                    }
                    GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)", 0.0f);
                }
            }
        }
        #endregion
    }
}
