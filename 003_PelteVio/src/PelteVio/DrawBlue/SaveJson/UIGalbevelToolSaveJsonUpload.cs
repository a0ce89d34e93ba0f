/*
 * Saves and loads a drawn floor plan. A save request, from Click_Save or the event registered in
 * Start, opens a dialog prefilled with the plan's area and a screenshot. The dialog's save button
 * copies the form into a JsonHouseType and starts an add or update coroutine, chosen by the save
 * mode. Each coroutine first uploads the stored screenshot as a PNG and uses the returned URL as
 * the cover, then calls the house API and closes the dialog. PaintHouseDataLoader's shared record
 * and scene state link these steps, and a successful add writes the new id back there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MaterialUI;
using TorlaDex.Components.Complex;
using MelviVex;
using MelviVex._jsonData;
using ElraNix;
using BestHTTP;
using LitJson;
using GalbeZo;

namespace PelteVio.DrawBlue.SaveJson
{
    public class UIGalbevelToolSaveJsonUpload : MonoBehaviour
    {
        [SerializeField]
        private InputField m_pInput;
        [SerializeField]
        private Text m_pTextTip;

        /// <summary>
        /// Holds a result by reference: C# iterator methods can't take out or ref parameters.
        /// IEAddImageToServer writes the uploaded URL into str, and the caller reads it after that
        /// coroutine finishes; str stays null on failure.
        /// </summary>
        class MyString
        {
            public string str;
        }

        private bool QuitWhenSave = false;

        /// <summary> 存储的模式：新增或更新 </summary>
        private SaveType m_pSaveType = SaveType.SavaAsNewHouseDesign;

        /// <summary> 数据保存面板 </summary>
        private SavePaintHouseDataPanel m_pSave;

        /// <summary> 画好户型后的截屏 </summary>
        private Texture2D m_pTexture;

        #region 1 show ui
        /// <summary>
        /// The success tip only means the dialog opened. The upload runs later from the dialog's
        /// save button, and exceptions inside those coroutines don't reach this catch.
        /// </summary>
        public void Click_Save()
        {
            if (ReferenceEquals(GetName(), null))
            {
                m_pTextTip.text = "没名字";
                return;
            }

            try
            {
                ShowAndInitUISaveMyDesgin(SaveType.SavaAsNewHouseDesign, false);
            }
            catch (Exception)
            {
                m_pTextTip.text = "保存失败";
                return;
            }
            m_pTextTip.text = "保存成功";
        }
        public void Click_Clear()
        {
           
            GalbevelDraw2DManage.ClearAll();

        }
        public void Click_Load()
        {
            // Clearing first means a failed read or parse leaves an empty canvas rather than the
            // previous plan.
            GalbevelDraw2DManage.ClearAll();
            try
            {
                // The file name is the trimmed input text plus .json under a fixed folder; a
                // missing file throws and lands in the catch below.
                string tempJson = File.ReadAllText(@"E:\画户型\" + GetName() + ".json");

                GalbevelDraw2DManage.CreateBlue(tempJson, true);
                // Editor mode is set only after CreateBlue returns without throwing.
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                m_pTextTip.text = "载入失败";
            }
          
        }
        private string GetPath()
        {
     
            if (!Directory.Exists(MiaoDraw2DConfig.pathSaveData))
            {
                Directory.CreateDirectory(MiaoDraw2DConfig.pathSaveData);
            }

            return MiaoDraw2DConfig.pathSaveData;
        }
        private string GetName()
        {
            return m_pInput.text.Trim();
        }

        /// <summary>
        /// 接受数据的事件响应函数
        /// </summary>
        public void OnRecieveMsg_ShowAndInitUISaveMyDesign(object _obj)
        {
            // The event payload is unboxed as an int and cast to SaveType; the dialog opens with
            // _isQuitAfterSave left false.
            SaveType _saveType = (SaveType) ((int)_obj);
            ShowAndInitUISaveMyDesgin(_saveType);
        }
        
        /// <summary>
        /// 初始化和加载保存面板界面
        /// </summary>
        /// <param name="_saveType">存储的模式：新增</param>
        /// <param name="_isQuitAfterSave">退出后关闭</param>
        public void ShowAndInitUISaveMyDesgin(SaveType _saveType = SaveType.SavaAsNewHouseDesign, bool _isQuitAfterSave = false)
        {
            // The loaded record is taken out of the shared slot while the dialog is built and put
            // back further down. The early return for a missing panel script leaves the slot null.
            JsonHouseType _loadedHouse = PaintHouseDataLoader.m_pJsonHouseType;
            PaintHouseDataLoader.m_pJsonHouseType = null;
            QuitWhenSave = _isQuitAfterSave;
            m_pSaveType = _saveType;
            
            Debug.Log("UIGalbevelToolSaveJson.ShowAndInitUISaveMyDesgin!!!");
            // 1 加载UI界面“保存到我的户型”
            GameObject _ui = GalbevelUIManager.Instance.LoadUI(@"mui_dialog_saveto_mydesign(orangee)",
                 GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
            //添加状态栏
            _ui.GetAddComponent<ElraNix.PaintUIStateManager>();
            m_pSave = _ui.GetComponentInChildren<SavePaintHouseDataPanel>();
            if (!m_pSave)
            {
                Debug.LogError("error: no find script");
                GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                return;
            }
            // 2 填写信息（默认值）
            UIDataInSavePaintHouseDataPanel uDataIn = new UIDataInSavePaintHouseDataPanel();
            uDataIn.areaHouseInside = GalbevelDraw2DManage.GetArea().ToString();
            // The screenshot arrives through this callback, which sets both the panel input and
            // m_pTexture; m_pTexture is what the add and update coroutines later encode and
            // upload.
            GalbevelDraw2DCameraScreenshots.instance.GetTextureHouse(tex =>
            {
               
                m_pTexture = uDataIn.imageTexture = tex;
            });

            //增加设计户型图数据类
            PaintHouseDataLoader.m_pJsonHouseType = _loadedHouse ?? new JsonHouseType();

            // The panel edits the restored record, or a fresh empty one when nothing was loaded.
            m_pSave.InitUI(uDataIn, PaintHouseDataLoader.m_pJsonHouseType);
            // 3注册回调
            //注册事件，上传画图数据
            m_pSave.OnClickSavaButtonEvent += ClickSaveButton;
            m_pSave.OnClickCloseButtonEvent += ClickCloseButton;
        }
        #endregion

        #region 2 click ui
        // 响应点击“保存”
        private void ClickSaveButton(UIDataOutSavePaintHouseDataPanel _test)
        {
            GameObject _ui = GalbevelUIManager.Instance.GetGameObjectByName(@"mui_dialog_saveto_mydesign(orangee)");
            if (!m_pSave)
            {
                Debug.LogError("error: no find script");
                GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                return;
            }
            UIDataOutSavePaintHouseDataPanel _data = m_pSave.GetUIData();

            // Starts as a record holding only the current 2D JSON; it is replaced below when an
            // existing record is being edited.
            JsonHouseType house = new JsonHouseType();
            house.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
            Debug.Log("house_2Djson: " + house.house_2Djson);
            // In New state the form goes into the fresh record. Otherwise it is copied onto the
            // shared loaded record, which is then sent. If the scene isn't New and no record is
            // loaded, the bare record above is sent with only house_2Djson set.
            if (PaintHouseDataLoader.sceneState.Equals(SceneState.New))
            {
                ConversionData(_data, house);
                house.belong_user = AutoInterface.GetToken().user_id;
            }
            else
            {
                if (PaintHouseDataLoader.m_pJsonHouseType != null)
                {
                    ConversionData(_data, PaintHouseDataLoader.m_pJsonHouseType);
                    PaintHouseDataLoader.m_pJsonHouseType.belong_user = AutoInterface.GetToken().user_id;

                    house = PaintHouseDataLoader.m_pJsonHouseType;
                }
            }
            // Add versus update follows the mode set when the dialog opened, not the scene state.
            // For example, in Edit state with SavaAsNewHouseDesign, the loaded record is filled in
            // and passed to add, creating another house.
            if (m_pSaveType.Equals(SaveType.SavaAsNewHouseDesign))
            {
                StartCoroutine(IEAddHouseDataToServer(house));
            }
            else
            {
                StartCoroutine(IEUpdateHouseDataToServer(house));
            }
        }

        // 响应点击取消
        private void ClickCloseButton()
        {
            GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
        }
        #endregion

        #region 3 转化数据结构
        /// <summary>
        /// 转化数据结构
        /// </summary>
        /// <param name="inData">输入数据结构</param>
        /// <param name="outData">输出数据结构</param>
        private void ConversionData(UIDataOutSavePaintHouseDataPanel inData, JsonHouseType outData)
        {
            // Overwrites every mapped field on outData, including house_2Djson, which is read
            // again from the drawing here. Fields not listed, such as id and the cover, keep their
            // previous values.
            outData.name = inData.houseName;
            outData.region_province = inData.regionProvince;
            outData.region_city = inData.regionCity;
            outData.region_area = inData.regionArea;
            outData.housing_estate = inData.regionCommunity;
            outData.pattern_bedroom = inData.numBedroom;
            outData.pattern_living_room = inData.numLivingroom;
            outData.pattern_toilet = inData.numToilet;
            outData.pattern_kitchen = inData.numKitchen;
            outData.area = inData.areaBuild;
            outData.area_comprising = inData.areaHouseInside;
            outData.is_public = inData.isPublic;
            outData.specification_design = inData.specification;
            outData.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
        }
        #endregion

        #region 4 协程
        /// <summary>
        /// 自动保存户型
        /// </summary>
        IEnumerator IEAutoSaveDesign()
        {
           

            // The record is captured once. After the first add succeeds, IEAddHouseDataToServer
            // sets id and belong_user on this same object, so later passes take the update branch.
            JsonHouseType houseType = PaintHouseDataLoader.m_pJsonHouseType;
            while (true)
            {
                // One save attempt every 180 seconds, delayed further while the rotate tool is
                // active, polling every 0.5 s.
                yield return new WaitForSeconds(180);

                //最大面积提示窗口拖动过程中不进行自动保存
                while ((GalbevelDrawToolRotate.s_instance) && GalbevelDrawToolRotate.s_instance.gameObject.activeInHierarchy)
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                GalbevelDraw2DCameraScreenshots.instance.GetTextureHouse(tex =>
                {
                   
                    m_pTexture = tex;
                });

                // Three cases: with no record yet, add under a placeholder name; with a record
                // owned by the current user (userid or belong_user matches), update it in place;
                // otherwise add a new copy owned by the current user, leaving the other record
                // untouched.
                if (houseType == null)
                {
                    houseType = new JsonHouseType();
                    houseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
                    houseType.belong_user = AutoInterface.GetToken().user_id;
                    houseType.name = "未知名户型图";
                    // needPrompting false keeps automatic saves silent; failures are only logged.
                    StartCoroutine(IEAddHouseDataToServer(houseType, false));
                }
                else if (houseType.userid == AutoInterface.GetToken().user_id || houseType.belong_user == AutoInterface.GetToken().user_id)
                {
                    houseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
                    StartCoroutine(IEUpdateHouseDataToServer(houseType, false));
                }
                else
                {
                    houseType = new JsonHouseType();
                    houseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
                    houseType.belong_user = AutoInterface.GetToken().user_id;
                    houseType.name = "未知名户型图";
                    StartCoroutine(IEAddHouseDataToServer(houseType, false));
                }
                Debug.Log("info:自动保存户型图：" + houseType.toString());
            }
        }
        /// <summary>
        /// 增加新户型
        /// </summary>
        IEnumerator IEAddHouseDataToServer(JsonHouseType house, bool needPrompting = true)
        {

            string houseId = string.Empty;
            string imagePath = house.picture_front_cover;
            // The cover is cleared first, so without a screenshot the record is sent with no
            // cover; with one, it gets the uploaded URL.
            house.picture_front_cover = null;
            if (m_pTexture != null)
            {
                MyString imgUrl = new MyString();
                //调用API接口得到url
                yield return StartCoroutine(IEAddImageToServer(m_pTexture, imgUrl));
                // A null URL aborts the add: the dialog closes and nothing reaches the house API.
                if (ReferenceEquals(imgUrl.str, null))
                {
                    GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                    Debug.LogError("error:上传图片失败:" + imgUrl.str);
                    yield break;
                }
                else
                {
                    house.picture_front_cover = imgUrl.str;
                }
            }
            
            // The add call returns its state directly, without yielding, and passes the new id
            // back through houseId.
            RequestState state = HouseTypeInterface.add(out houseId, LoginUI.NewToken, house);
            if (state != RequestState.Successful)
            {
                GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("添加新户型失败！", 2.0f);
                }
                Debug.LogError("error:添加新户型失败 " + state);
                yield break;
            }
            if (needPrompting)
            {
                Api.PromptBoxView_Show("添加新户型成功！", 2.0f);
            }
            Debug.Log("保存户型成功，户型ID: " + houseId);
            GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
            // On success the scene switches to Edit, and this record, now carrying its id, becomes
            // the shared loaded record that the next dialog save copies the form onto.
            PaintHouseDataLoader.sceneState = SceneState.Edit;

            house.id = houseId;
            PaintHouseDataLoader.m_pJsonHouseType = house;
            m_pTextTip.text = "保存的户型Id: " + houseId;

           

            yield return null;
        }
        /// <summary>
        /// 更新户型
        /// </summary>
        IEnumerator IEUpdateHouseDataToServer(JsonHouseType _house, bool needPrompting = true)
        {

            // The id already on the record picks which house is updated; cover handling matches
            // the add path.
            string houseId = _house.id;
            string imagePath = _house.picture_front_cover;
            _house.picture_front_cover = null;
            if (m_pTexture != null)
            {
                MyString imgUrl = new MyString();
                //调用API接口得到url
                yield return this.StartCoroutine(IEAddImageToServer(m_pTexture, imgUrl));
                if (ReferenceEquals(imgUrl.str, null))
                {
                    GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                    Debug.LogError("error:上传图片失败:" + imgUrl.str);
                    yield break;
                }
                else
                {
                    _house.picture_front_cover = imgUrl.str;
                }
            }
            // Unlike add, a successful update leaves the scene state and the shared record as they
            // are.
            RequestState state = HouseTypeInterface.update(LoginUI.NewToken, houseId, _house);
            if (state != RequestState.Successful)
            {
                GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("保存户型失败！请稍后重新尝试！", 2.0f);
                }
                Debug.LogError("error:更新户型信息失败 " + state);
                yield break;
            }
            if (needPrompting)
            {
                Api.PromptBoxView_Show("更新户型成功！", 2.0f);
            }
            Debug.Log("保存户型成功，户型ID: " + houseId);
            GalbevelUIManager.Instance.DestoryUI(@"mui_dialog_saveto_mydesign(orangee)");

            yield return null;
        }
        /// <summary>
        /// 上传图片
        /// </summary>
        IEnumerator IEAddImageToServer(Texture2D _texture, MyString _url)
        {
            //上传图片
            string url = GalbevelRoomConfig.runurl_domainName_vroom + @"v1707/file/upload";
            // Multipart POST carrying the token, a file name and the PNG-encoded texture.
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post);

            request.AddField("-token", AutoInterface.GetToken().token);
            request.AddField("fname", "image.png");
            request.AddBinaryData("file", _texture.EncodeToPNG(), "image.png");

            request.Send();
            // HTTPRequest is itself an enumerator, so this waits until the request has finished.
            yield return StartCoroutine(request);

            // Response can be null when the request fails at the transport level, in which case
            // ret is null and the parse below fails, leaving _url.str null.
            string ret = request.Response != null ? request.Response.DataAsText : null;
            Debuger.Log("url =》" + url);
            Debuger.Log("Add Image File result =》" + ret);
            try
            {
                // Reads data.url from the JSON envelope. A reply without a data object also throws
                // here and is caught, leaving _url.str null for the caller to treat as a failed
                // upload.
                var jrju = JsonMapper.ToObject<MelviVex.JsonRequest<JsonUrl>>(ret);
                _url.str = jrju.data.url;
            }
            catch (Exception)
            {
                Debug.LogError("Save Image Exception:  " + ret);
            }
            yield return null;
        }
        #endregion
        #region 5下载户型图并加载
        public void Click_LoadHouseFromNet()
        {
            // The trimmed input text is used as the house id.
            StartCoroutine(IELoadHouseType(m_pInput.text.Trim()));
        }
        #endregion





        public void Start()
        {
            // Lets other code open the save dialog by broadcasting this event with a SaveType
            // value as an int.
            PelteVio.RegisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI,
                this.OnRecieveMsg_ShowAndInitUISaveMyDesign);
        }
        /// <summary>
        /// 注册的回调一定在OnDestroy函数中注销
        /// </summary>
        public void OnDestroy()
        {
            PelteVio.UnregisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI,
                this.OnRecieveMsg_ShowAndInitUISaveMyDesign);
        }

        IEnumerator IELoadHouseType(string houseId)
        {
            try
            {
                // The fetch is a direct call inside the try, so all the work happens before the
                // single yield. A null record or bad JSON is caught and only logged, and unlike
                // Click_Load the current drawing isn't cleared first.
                JsonHouseType houseType = AutoInterface.GetHouseTypeInfo(houseId);
                Debug.Log("户型" + houseId + "2D数据为：" + houseType.house_2Djson);
                GalbevelDraw2DManage.CreateBlue(houseType.house_2Djson, true);
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);

            }
            catch
            {
                Debug.LogError("error: 户型数据获取错误");

            }

            yield return null;
        }
    }
}
