/*
 * Drives a 2D house-plan drawing's save and load paths: local JSON and PNG files named from the
 * input field, and a server dialog that adds or updates a house design. Start subscribes to the
 * open-dialog event and begins a three-minute auto-save loop; the dialog's save button builds a
 * JsonHouseType and hands it to the add or update coroutine. Both coroutines first upload the last
 * captured screenshot (m_pTexture) as the cover image and stop if that upload yields no URL. A
 * successful add turns the scene into Edit state and makes the saved object the loader's current
 * design, so later manual and automatic saves update it.
 */
using System.Collections;
using System.IO;
using BestHTTP;
using LitJson;
using MaterialUI;
using GalbeZo;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex.Components.Complex;
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.SaveJson
{
    public class UIMiaoToolSaveJson : MonoBehaviour
    {
        [SerializeField]
        private InputField m_pInput;
        [SerializeField]
        private Text m_pTextTip;
        /// <summary>
        /// Read after a successful add or update; when true the user is sent back to the previous
        /// scene.
        /// </summary>
        bool QuitWhenSave = false;
        /// <summary>
        /// Panel found inside the loaded dialog; ClickSaveButton reads the form data from it.
        /// </summary>
        SavePaintHouseDataPanel m_pSave;
        /// <summary>
        /// Last screenshot, written by the dialog's and the auto-save's capture callbacks and
        /// uploaded by whichever server coroutine runs next.
        /// </summary>
        Texture2D m_pTexture;
        /// <summary>
        /// Picks add versus update in ClickSaveButton.
        /// </summary>
        private SaveType m_pSaveType = SaveType.SavaAsNewHouseDesign;

        /// <summary>
        /// Saves the drawing locally as two files sharing the trimmed name, e.g. input " a " gives
        /// "a.json" and "a.png" in GetPath().
        /// </summary>
        public void Click_Save()
        {
            if (string.IsNullOrEmpty(GetName()))
            {
                m_pTextTip.text = "没名字";
                return;
            }
            try
            {
    		    		// Assigned before GetBlueDataJson is called, so any use of the name during
    		    		// serialization sees the new value.
    		    		GalbevelDraw2DManage.s_sBlueName = this.GetName();
                string reut = GalbevelDraw2DManage.GetBlueDataJson();
                File.WriteAllText(GetPath() + GetName() + ".json", reut);

                // Runs only after the JSON write succeeds; if the screenshot throws, the JSON file
                // is already on disk even though failure is shown.
                GalbevelDraw2DCameraScreenshots.instance.Screenshots(GetPath() + GetName() + ".png");
            }
            catch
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

        /// <summary>
        /// Clears first, so a missing or unreadable file leaves an empty drawing and the failure
        /// tip.
        /// </summary>
        public void Click_Load()
        {
            GalbevelDraw2DManage.ClearAll();
            try
            {
                // Loading reads the folder that saving writes to.
                string reut = File.ReadAllText(GetPath() + GetName() + ".json");
                GalbevelDraw2DManage.CreateBlue(reut, true);
                // Editor mode is set only when CreateBlue did not throw.
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                m_pTextTip.text = "载入失败";
            }
        }

        /// <summary>
        /// Creates the folder on demand; names are appended directly to the returned string, so the
        /// configured path must already end with a separator.
        /// </summary>
        string GetPath()
        {
            if (!Directory.Exists(MiaoDraw2DConfig.pathSaveData))
            {
                Directory.CreateDirectory(MiaoDraw2DConfig.pathSaveData);
            }
            return MiaoDraw2DConfig.pathSaveData;
        }


        /// <summary>
        /// Whitespace-only input trims to empty, which Click_Save rejects.
        /// </summary>
        string GetName()
        {
            return m_pInput.text.Trim();
        }
        public void OnRecieveMsg_ShowAndInitUISaveMyDesign(object _obj)
        {
            // The event payload must be a boxed int; any other type makes the cast throw, and
            // quit-after-save stays false on this path.
            SaveType saveType = (SaveType)(int)_obj;
            ShowAndInitUISaveMyDesgin(saveType);
        }
        /// <summary>
        /// 显示并初始化保存户型数据的UI
        /// </summary>
        /// <param name="_saveType"></param>
        /// <param name="_isQuitAfterSave"></param>
        public void ShowAndInitUISaveMyDesgin(SaveType _saveType = SaveType.SavaAsNewHouseDesign, bool _isQuitAfterSave = false)
        {
            QuitWhenSave = _isQuitAfterSave;
            m_pSaveType = _saveType;
            Debug.Log("UIMiaoToolSaveJson.ShowAndInitUISaveMyDesgin!!!");
            // Loads the save dialog under the JSON canvas; the same name is used everywhere to
            // destroy it.
            var ins = GalbevelUIManager.Instance.LoadUI("mui_dialog_saveto_mydesign(orangee)", GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
            PaintUIStateManager m_pPaintUIStateManager = ins.GetAddComponent<PaintUIStateManager>();
            // Without the panel the dialog is destroyed and no handlers are subscribed.
            m_pSave = (SavePaintHouseDataPanel)ins.GetComponentInChildren<SavePaintHouseDataPanel>();
            if (m_pSave == null)
            {
                Debug.LogError("error: no find script");
                GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                return;
            }
            UIDataInSavePaintHouseDataPanel uDataIn = new UIDataInSavePaintHouseDataPanel();
            // Pre-fills the inner area from the current drawing as a string.
            uDataIn.areaHouseInside = GalbevelDraw2DManage.GetArea().ToString();
            // InitUI waits for the screenshot callback, which also keeps the texture for the later
            // upload.
            GalbevelDraw2DCameraScreenshots.instance.GetTextureHouse((Texture2D tex) =>
            {
                this.m_pTexture = uDataIn.imageTexture = tex;
                m_pSave.InitUI(uDataIn, PaintHouseDataLoader.m_pJsonHouseType);
            });
            m_pSave.OnClickSavaButtonEvent += ClickSaveButton;
            m_pSave.OnClickCloseButtonEvent += ClickCloseButton;

        }
        /// <summary>
        /// Builds the design to send and starts the add or update coroutine chosen by m_pSaveType.
        /// </summary>
        void ClickSaveButton(UIDataOutSavePaintHouseDataPanel _test)
        {
            var ins = GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(orangee)");
            if (m_pSave == null)
            {
                Debug.LogError("error: no find script");
                GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                return;
            }
            UIDataOutSavePaintHouseDataPanel outData = m_pSave.GetUIData();
            JsonHouseType house = new JsonHouseType();
            house.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
            Debug.Log("house_2Djson: " + house.house_2Djson);
            // In New state a fresh object is filled from the form and owned by the current user;
            // otherwise the loader's current design is edited in place, so the shared object
            // carries the edits even before the server answers. If the loader holds no design, the
            // fresh object with only its 2D JSON is sent.
            if (PaintHouseDataLoader.sceneState.Equals(SceneState.New))
            {
                ConversionData(outData, house);
                house.belong_user = AutoInterface.GetToken().user_id;
            }
            else
            {
                if (PaintHouseDataLoader.m_pJsonHouseType != null)
                {
                    ConversionData(outData, PaintHouseDataLoader.m_pJsonHouseType);
                    PaintHouseDataLoader.m_pJsonHouseType.belong_user = AutoInterface.GetToken().user_id;
                    house = PaintHouseDataLoader.m_pJsonHouseType;
                }
            }
            if (m_pSaveType.Equals(SaveType.SavaAsNewHouseDesign))
            {
                StartCoroutine(IEAddHouseDataToServer(house));
            }
            else
            {
                StartCoroutine(IEUpdateHouseDataToServer(house));
            }
        }

        void ClickCloseButton()
        {
            GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
        }

        /// <summary>
        /// Copies each form field onto the design and re-serializes the current drawing into
        /// house_2Djson.
        /// </summary>
        private void ConversionData(UIDataOutSavePaintHouseDataPanel inData, JsonHouseType outData)
        {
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
        /// <summary>
        /// Every 180 seconds, after waiting in 0.5-second steps while the rotate tool is active,
        /// saves the drawing without prompts. houseType is captured once and kept across cycles:
        /// after an add, IEAddHouseDataToServer gives that same object an id and the current user
        /// as owner, so the next cycle updates it instead of adding again.
        /// </summary>
        IEnumerator IEAutoSaveDesign()
        {
            JsonHouseType houseType = PaintHouseDataLoader.m_pJsonHouseType;
            while (true)
            {
                yield return new WaitForSeconds(180f);

                while(GalbevelDrawToolRotate.s_instance && GalbevelDrawToolRotate.s_instance.gameObject.activeInHierarchy){
                    yield return new WaitForSeconds(0.5f);
                }

                // Requests a fresh capture; the upload below uses whatever m_pTexture holds when
                // the server coroutine reads it.
                GalbevelDraw2DCameraScreenshots.instance.GetTextureHouse((Texture2D tex) =>
                {
                    this.m_pTexture = tex;
                });
                // With no current design a new one is created under a placeholder name.
                if (houseType == null)
                {
                    houseType = new JsonHouseType();
                    houseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();
                    houseType.belong_user = AutoInterface.GetToken().user_id;
                    houseType.name = "未知名户型图";
                    StartCoroutine(IEAddHouseDataToServer(houseType, false));
                }
                else
                {
                    // Only a design whose userid or belong_user matches the current token's user_id
                    // is updated in place; any other design is saved as a new copy, so another
                    // user's design is never overwritten by auto-save.
                    if (houseType.userid == AutoInterface.GetToken().user_id || houseType.belong_user == AutoInterface.GetToken().user_id)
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
                }
                // Logged for every cycle, whichever branch ran.
                Debug.Log("info:自动保存户型图：" + houseType.toString());

            }
        }
        /// <summary>
        /// 添加新的户型图到服务器
        /// 失败提示添加户型失败
        /// </summary>
        /// <param name="house"></param>
        /// <returns></returns>
        IEnumerator IEAddHouseDataToServer(JsonHouseType house, bool needPrompting = true)
        {
            string houseId = string.Empty;
            string imagePath = house.picture_front_cover;
            house.picture_front_cover = null;
            if (m_pTexture != null)
            {
                MyString imgUrl = new MyString();
                yield return StartCoroutine(IEAddImageToServer(m_pTexture, imgUrl));
                if (imgUrl.str == null)
                {
                    GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                    Debug.LogError("error:上传图片失败:" + imgUrl.str);
                    yield break;
                }
                house.picture_front_cover = imgUrl.str;
            }
            // Blocking call inside the coroutine; the new id comes back through the out parameter.
            RequestState state = HouseTypeInterface.add(out houseId, ElraNix.LoginUI.NewToken, house);
            if (state != RequestState.Successful)
            {
                GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("添加新户型失败！");
                }
                Debug.LogError("error:添加新户型失败 " + state);
                yield break;
            }
            else
            {
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("添加新户型成功！");
                }
            }
            Debug.Log("保存户型成功，户型ID: " + houseId);
            GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
            // From here on ClickSaveButton takes the Edit branch and works on this object, which
            // now has its server id.
            PaintHouseDataLoader.sceneState = SceneState.Edit;
            house.id = houseId;
            PaintHouseDataLoader.m_pJsonHouseType = house;
            // Broadcasts the state change to other listeners.
            PelteVio.SendEvent(ConstEventName.ChangPaintHouseSceneState, SceneState.Edit);
            if(QuitWhenSave)
                PaintHouseDataLoader.GoBackToPreScene();
            yield return null;
        }

        /// <summary>
        /// 修改户型跳转服务器
        /// 失败提示保存户型失败
        /// </summary>
        /// <param name="_house"></param>
        /// <param name="needPrompting"></param>
        /// <returns></returns>
        IEnumerator IEUpdateHouseDataToServer(JsonHouseType _house, bool needPrompting = true)
        {
            string houseId = _house.id;
            string imagePath = _house.picture_front_cover;
            _house.picture_front_cover = null;
            if (m_pTexture != null)
            {
                MyString imgUrl = new MyString();
                yield return StartCoroutine(IEAddImageToServer(m_pTexture, imgUrl));
                if (imgUrl.str == null)
                {
                    GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                    Debug.LogError("error:上传图片失败:" + imgUrl.str);
                    yield break;
                }
                _house.picture_front_cover = imgUrl.str;
            }
            // Blocking call; a null id is passed through as is.
            RequestState state = HouseTypeInterface.update(ElraNix.LoginUI.NewToken, houseId, _house);
            if (state != RequestState.Successful)
            {
                GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("保存户型失败！请稍后重新尝试！");
                }
                Debug.LogError("error:更新户型信息失败 " + state);
                yield break;
            }
            else
            {
                if (needPrompting)
                {
                    Api.PromptBoxView_Show("更新户型成功！");
                }
            }
            Debug.Log("保存户型成功，户型ID: " + houseId);
            GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(orangee)");
            if(QuitWhenSave)
                PaintHouseDataLoader.GoBackToPreScene();
            yield return null;
        }
        /// <summary>
        /// Posts the PNG as multipart form data with the token and file name, and returns the URL
        /// through MyString, since iterator methods cannot take out or ref parameters.
        /// </summary>
        IEnumerator IEAddImageToServer(Texture2D _texture, MyString _url)
        {
            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1707/file/upload";
            HTTPRequest request = new HTTPRequest(new System.Uri(url), HTTPMethods.Post);
            request.AddField("-token", AutoInterface.GetToken().token);
            request.AddField("fname", "image.png");
            request.AddBinaryData("file", _texture.EncodeToPNG(), "image.png");
            request.Send();
            // Waits for the BestHTTP request; if Response is null, as on a connection error, str
            // stays null.
            yield return StartCoroutine(request);
            if (request.Response == null)
            {
                Debug.LogError("Save Image Exception: no response");
                yield break;
            }
            string ret = request.Response.DataAsText;
            Debuger.Log("url =》" + url);
            Debuger.Log("Add Image File result =》" + ret);
            try
            {
                // Parse errors or a missing data object are caught, leaving str null, which both
                // callers treat as an upload failure.
                MelviVex.JsonRequest<JsonUrl> jrju = JsonMapper.ToObject<MelviVex.JsonRequest<JsonUrl>>(ret);
                _url.str = jrju.data.url;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Save Image Exception:  " + ret);
            }
            yield return null;
        }
        /// <summary>
        /// Mutable holder that lets a coroutine hand a result back to the one waiting on it.
        /// </summary>
        class MyString { public string str; }

        /// <summary>
        /// The input text is used as a server house id here rather than a file name.
        /// </summary>
        public void Click_LoadHouseFromNet()
        {
            StartCoroutine(IELoadHouseType(m_pInput.text.Trim()));
        }
        // Use this for initialization
        public void Start()
        {
            // The auto-save coroutine runs for the life of this component; Unity stops it when the
            // object is destroyed.
            PelteVio.RegisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI, OnRecieveMsg_ShowAndInitUISaveMyDesign);
            StartCoroutine(IEAutoSaveDesign());

        }
        public void OnDestroy()
        {
            // Must match the registration in Start so no handler stays attached to a destroyed
            // object.
            PelteVio.UnregisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI, OnRecieveMsg_ShowAndInitUISaveMyDesign);
        }
        /// <summary>
        /// Runs the blocking fetch inside a coroutine; any exception, including a null result, is
        /// only logged and the drawing is left as it was before the failing step.
        /// </summary>
        IEnumerator IELoadHouseType(string houseId)
        {
            try
            {
                //房屋类型
                JsonHouseType houseType =  AutoInterface.GetHouseTypeInfo(houseId);
                //测试代码：根据此JSON生成新的房间
                Debug.Log("户型" + houseId + "2D数据为：" + houseType.house_2Djson);
                //测试代码：将生成的房屋数据赋值给2D房屋
                GalbevelDraw2DManage.CreateBlue(houseType.house_2Djson,true);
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
