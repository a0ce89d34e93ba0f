/*
 * Drives the toolbar of the house-drawing screen: save, complete, return, the two save choices and
 * a settings dropdown. Behaviour depends on the static PaintHouseDataLoader.sceneState. New saves
 * straight away as a new design, OverWrite reveals the save-as-new button, and other states reveal
 * both choices. Leaving from New or Edit first asks whether to save. Overwrite saves copy the
 * current blue drawing JSON from GalbevelDraw2DManage into PaintHouseDataLoader.m_pJsonHouseType
 * and send it through AutoInterface. Save-as-new paths hand over to a UIMiaoToolSaveJson dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
using GalbeZo;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex;
using MaterialUI;
using System;
using TorlaDex.Components.Complex;
using PelteVio.UI;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.SaveJson;

namespace ElraNix
{
    public class PaintUIOperation : MonoBehaviour
    {
        [SerializeField]
        private Button SaveButton;

        [SerializeField]
        private Button CompleteButton;

        [SerializeField]
        private Button ReturnButton;

        [SerializeField]
        private Button OverwriteSaveButton;

        [SerializeField]
        private Button SaveAsNewButton;

        [SerializeField]
        private MaterialUI.MaterialDropdown m_ConfigDropDown;   // 右上角的那个点击出现特殊按钮的下拉框

        /// <summary>
        /// Wires each button once per component. The state-change subscription is made only when
        /// the state is not Edit, and OnDisable removes it.
        /// </summary>
        void Start()
        {

            SaveButton.onClick.AddListener(Save);
            CompleteButton.onClick.AddListener(Complete);
            ReturnButton.onClick.AddListener(ClickBackButton);
            OverwriteSaveButton.onClick.AddListener(OnClickOverwriteButton);
            SaveAsNewButton.onClick.AddListener(OnClickSaveAsNewButton);
            // In Edit the Complete button keeps its scene setting and nothing is subscribed. In
            // any other state the button is hidden until OnPaintHouseDataLoadSceneStateChange sees
            // Edit.
            if (!PaintHouseDataLoader.sceneState.Equals(SceneState.Edit))
            {
                CompleteButton.gameObject.SetActive(false);
                PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.ChangPaintHouseSceneState, OnPaintHouseDataLoadSceneStateChange);
            }

        }

        /// <summary>
        /// 保存使用中的绘画户型图
        /// </summary>
        private void Save()
        {
            // A new design has nothing to overwrite, so saving goes straight to the save-as-new
            // dialog. In other states the Save button only reveals choices and leaves the actual
            // save to their own handlers.
            if (PaintHouseDataLoader.sceneState.Equals(SceneState.New))
            {
                OnClickSaveAsNewButton();
                return;
            }
            else if (PaintHouseDataLoader.sceneState.Equals(SceneState.OverWrite))
            {
                SaveAsNewButton.gameObject.SetActive(true);
            }
            else
            {
                SaveAsNewButton.gameObject.SetActive(true);
                OverwriteSaveButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 完成户型绘画, 进入户型应用场景
        /// </summary>
        private void Complete()
        {
            // Opens the save dialog in overwrite mode with the flag true, the same flag
            // SaveAsNewThenQuit passes. The plain save-as-new button passes false.
            UIMiaoToolSaveJson a = gameObject.GetAddComponent<UIMiaoToolSaveJson>();
            a.ShowAndInitUISaveMyDesgin(SaveType.OverwriteSaveHouseDesign,true);
        }

        /// <summary>
        /// 点击了另存新户型按钮
        /// </summary>
        private void OnClickSaveAsNewButton()
        {
            Debug.LogError("PaintUIOperation.OnClickSaveAsNewButton");
            UIMiaoToolSaveJson a = gameObject.GetAddComponent<UIMiaoToolSaveJson>();
            a.ShowAndInitUISaveMyDesgin(SaveType.SavaAsNewHouseDesign,false);
        }

        /// <summary>
        /// 点击了覆盖保存户型
        /// </summary>
        private void OnClickOverwriteButton()
        {
            Debug.LogError("PaintUIOperation.OnClickOverwriteButton");

            // Without a loaded record, a new JsonHouseType is created and kept in the static
            // field, so later saves reuse it.
            if (PaintHouseDataLoader.m_pJsonHouseType == null)
            {
                PaintHouseDataLoader.m_pJsonHouseType = new JsonHouseType();
            }
            // 保存蓝色数据
            PaintHouseDataLoader.m_pJsonHouseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();

            JsonHouseType b = PaintHouseDataLoader.m_pJsonHouseType;

            // Success is judged only by a non-null result from UpdateJsonHouseType. The prompt
            // shows for 2 seconds either way, and the screen stays open.
            bool resultBool = null != AutoInterface.UpdateJsonHouseType(b.id, b);
            if (resultBool)
            {
                Api.PromptBoxView_Show("覆盖保存成功！", 2.0f);
            }
            else
            {
                Api.PromptBoxView_Show("覆盖保存失败！", 2.0f);
            }
        }


        /// <summary>
        /// Public so other code can hide both save choices again after Save has revealed them.
        /// </summary>
        public void DisableSaveButtons()
        {
            OverwriteSaveButton.gameObject.SetActive(false);
            SaveAsNewButton.gameObject.SetActive(false);
        }


        /// <summary>
        /// 关联返回按钮
        /// </summary>
        private void ClickBackButton()
        {// 如果有其它UI正在使用
            // A true result from GoBackUI means the back press was used for another UI, so this
            // screen is left alone. Only a false result applies the press here.
            if (MiaoUIReturnManager.GoBackUI())
            {
                Debug.Log("PaintUIOperation.Return()");
                return;
            }

            // New and Edit ask before leaving. OK saves, as new or by overwrite, and Cancel leaves
            // without saving. The close button has no handler, and other states leave at once.
            if (PaintHouseDataLoader.sceneState.Equals(SceneState.New))
            {
                UIOKCancelBox.Instance.ShowUI(
                    new UIOKCancelBox.UIDataInput
                    {
                        title = "提示",
                        message = "退出之前保存户型数据吗？",
                        OnClickOKButton = SaveAsNewThenQuit,
                        OnClickCloseButton = null,
                        OnClickCancelButton = Return
                    }
                );

            }
            else if (PaintHouseDataLoader.sceneState.Equals(SceneState.Edit))
            {
                UIOKCancelBox.Instance.ShowUI(
              new UIOKCancelBox.UIDataInput
              {
                  title = "提示",
                  message = "退出之前保存户型数据吗？",
                  OnClickOKButton = OverwriteSaveBackground,
                  OnClickCloseButton = null,
                  OnClickCancelButton = Return
              }
          );
            }
            else
            {
                Return();
            }

        }

        /// <summary>
        /// Reached from Cancel and after a successful background overwrite. GoBackUI is asked
        /// again, so an open UI is closed first instead of the scene being left.
        /// </summary>
        private void Return()
        {// 如果有其它UI正在使用
            if (MiaoUIReturnManager.GoBackUI())
            {
                Debug.Log("PaintUIOperation.Return()");
                return;
            }

            PaintHouseDataLoader.GoBackToPreScene();
        }

        /// <summary>
        /// The payload is cast to int and then to SceneState. Only a change to Edit has an effect,
        /// showing Complete; no state hides it again here.
        /// </summary>
        private void OnPaintHouseDataLoadSceneStateChange(object _obj)
        {
            //  状态不只是两种,这里直接改变了 状态
            SceneState _state = (SceneState)(int)_obj;
            if (SceneState.Edit.Equals(_state))
            {
                CompleteButton.gameObject.SetActive(true);
            }
        }

        
        /// <summary>
        /// Unregisters even in Edit, where Start made no registration.
        /// </summary>
        public void OnDisable()
        {
            PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.ChangPaintHouseSceneState, OnPaintHouseDataLoadSceneStateChange);
        }


        /// <summary>
        /// Same save as OnClickOverwriteButton, but used from the exit prompt. Success leaves the
        /// screen, while failure keeps the user here with a 5-second prompt so the exit can be
        /// tried again.
        /// </summary>
        private void OverwriteSaveBackground()
        {
            Debug.LogError("PaintUIOperation.OnClickOverwriteButton");
            if (PaintHouseDataLoader.m_pJsonHouseType == null)
            {
                PaintHouseDataLoader.m_pJsonHouseType = new JsonHouseType();
            }
            // 保存蓝色数据
            PaintHouseDataLoader.m_pJsonHouseType.house_2Djson = GalbevelDraw2DManage.GetBlueDataJson();

            JsonHouseType b = PaintHouseDataLoader.m_pJsonHouseType;

            bool resultBool = null != AutoInterface.UpdateJsonHouseType(b.id, b);
            if (resultBool)
            {
                Api.PromptBoxView_Show("保存成功！", 2.0f);
                Return();
            }
            else
            {
                Api.PromptBoxView_Show("保存失败，请稍等，重新尝试！", 5.0f);
            }
        }



        /// <summary>
        /// Opens the save-as-new dialog with the flag true, as Complete does, unlike the
        /// save-as-new button, which passes false.
        /// </summary>
        private void SaveAsNewThenQuit()
        {
            UIMiaoToolSaveJson a = gameObject.GetAddComponent<UIMiaoToolSaveJson>();
            a.ShowAndInitUISaveMyDesgin(SaveType.SavaAsNewHouseDesign, true);
        }

        /// <summary>
        /// Reads the dropdown's currentlySelected rather than the _confint argument. Indices 0 and
        /// 4 open web pages, and 1, 2, 3 and 5 load UI prefabs under this object's parent. Index 6
        /// clears the cache and 7 logs out. After any branch, or none, the selection is reset to
        /// -1.
        /// </summary>
        public void OnSelectConfigButton(int _confint)
        {

            Debuger.LogError("Select m_ConfigDropDown.currentlySelected : " + this.m_ConfigDropDown.currentlySelected);
            if (this.m_ConfigDropDown.currentlySelected == 0){  // 充值
                Application.OpenURL("http://mall.example/user.php?act=account_log");
            }
            else if (this.m_ConfigDropDown.currentlySelected == 3){  // 意见反馈:
                Transform transParent = this.gameObject.transform.parent;
                GameObject fbObj = GalbevelUIManager.Instance.LoadUI("FeedbackPrefab", transParent);
                fbObj.SetActive(true);
            }
            else if (this.m_ConfigDropDown.currentlySelected == 1)
            {  // 设置
                Transform transParent = this.gameObject.transform.parent;
                GameObject obj = GalbevelUIManager.Instance.LoadUI("mui_myinfo", transParent);
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
            else if (this.m_ConfigDropDown.currentlySelected == 2)
            {  // 检查更新
                Transform transParent = this.gameObject.transform.parent;
                Debuger.Log("进入升级页面！");
                GalbevelUIManager.Instance.LoadUI("UpdateBG", transParent);
            }
            else if (this.m_ConfigDropDown.currentlySelected == 4){  //  我的商城
                Application.OpenURL("http://mall.example");
            }
            else if (this.m_ConfigDropDown.currentlySelected == 5)
            {  // 关于应用
                Transform transParent = this.gameObject.transform.parent;
                GameObject obj = GalbevelUIManager.Instance.LoadUI("mui_AboutRalvoVikApp_Info", transParent);
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
            else if (this.m_ConfigDropDown.currentlySelected == 6)
            {  // 清除缓存
                Transform transParent = this.gameObject.transform.parent;
                // Caching.spaceOccupied counts bytes and is read before CleanCache, so the notice
                // reports what is removed. Dividing by 1,000,000 gives decimal megabytes; for
                // example, 2,500,000 bytes shows as 2.50.
                float _clearering = Caching.spaceOccupied;
                float _clearMbate = _clearering / 1000000.0f;
                string _noticeText = "已经清除缓存" + _clearMbate.ToString("F2") + "M";
                GameObject obj = GalbevelUIManager.Instance.LoadUI("NoticePrefab", transParent);
                obj.SetActive(true);
                GalbevelNotice _notice = obj.GetComponent<GalbevelNotice>();
                // Without a GalbevelNotice component the prefab is hidden again. Otherwise the
                // text is set and DestoryUI is scheduled with a 1-second delay.
                if (_notice == null)
                {
                    obj.SetActive(false);
                }
                else
                {
                    _notice.SetNoticesText(_noticeText);
                    GalbevelUIManager.Instance.DestoryUI("NoticePrefab", 1.0f);
                }
                Caching.CleanCache();
                // The detail panel's download state is reset after the cache is emptied, because
                // ModelManager's state queries consult the cache.
                if (HouseDetailPanel2.instance != null)
                { // 如果商品详情存在
                    HouseDetailPanel2.instance.resetDownloadState();
                }
            }
            else if (this.m_ConfigDropDown.currentlySelected == 7)
            {  // 退出登陆
                GalbevelSceneManager.GoBackToViewSceneFromPaint();
                VRRoomMainUI2.instance.QuitLogin();
            }
            this.m_ConfigDropDown.currentlySelected = -1;
        }
    } // end of PaintUIOperation
} // end of namespace ElraNix
