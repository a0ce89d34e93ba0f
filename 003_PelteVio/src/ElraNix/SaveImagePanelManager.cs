/*
 * Drives the save-image dialog. When it opens it renders a small preview of the current view, lets
 * the user switch between a flat image and a 360 panorama, and on save captures the chosen kind at
 * the resolution picked through SelectedSaveImageType. EnableSaveImageUI is the entry point: it
 * captures first and wires the buttons afterwards, because the capture entry methods remove every
 * button listener. A flat save uploads the preview and full captures as two PNGs, records them
 * against the current sample house and broadcasts the new image; a panorama save hands both
 * textures to APIConnection. Textures and local file paths sit in fields shared by the coroutines,
 * which poll until those fields are filled; they are cleared when the panel is disabled or a save
 * finishes.
 */
using PelteVio;
using MS = GalbeZo.Api;
using MelviVex;
using MelviVex._jsonData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// 保存图片面板的逻辑代码。
    /// </summary>
    public class SaveImagePanelManager : UIInterface
    {
        [SerializeField]
        private Button m_SaveEffectImageButton;
        [SerializeField]
        private Text m_EffectText;
        [SerializeField]
        private Text m_VRImageText;
        [SerializeField]
        private Button m_SaveVRImageButton;
        [SerializeField]
        private Text m_TitleText;
        [SerializeField]
        private Button m_SaveButton;

        [SerializeField]
        private Button m_CancelButton;
        [SerializeField]
        private Image m_DisplayCaptureResult;

        [SerializeField]
        private Color m_NotSelectedTopColor;
        [SerializeField]
        private Color m_NotSelectedBottomColor;
        [SerializeField]
        private Color m_SelectedTopColor;
        [SerializeField]
        private Color m_SelectedBottomColor;
        [SerializeField]
        private Color m_SelectedTextColor;
        [SerializeField]
        private Color m_UnSelectedTextColor;

        [SerializeField]
        private GameObject m_EffectImageExternalObject;
        [SerializeField]
        private GameObject m_VRImageExternalObject;

        // 分享二维码的面板。
        ShareQRCodeUI m_pShareQRCodeUI;

        /// <summary>
        /// When the field is empty, asks GalbevelUIManager to load the ShareQRCodeUI panel onto the
        /// normal UI canvas before returning the field.
        /// </summary>
        public ShareQRCodeUI ShareQRCODEUI
        {
            get
            {
                if (m_pShareQRCodeUI == null)
                {
                    GalbevelUIManager.Instance.LoadUI("ShareQRCodeUI", GalbevelUIManager.Instance.NormalUICanvas.transform);
                }
                return m_pShareQRCodeUI;
            }
        }

        /// <summary>
        /// 预览图的宽高。
        /// </summary>
        [SerializeField]
        private Vector2 m_PreviewSize;
        /// <summary>
        /// 效果图的纹理数据
        /// </summary>
        private Texture2D m_EffectImageTexture;
        /// <summary>
        /// VR图片的纹理数据
        /// </summary>
        private Texture2D m_VRImageTexture;

        /// <summary>
        /// 效果图的url.
        /// </summary>
        string m_EffectImageUrl;

        /// <summary>
        /// VR图片的url
        /// </summary>
        string m_VRImageUrl;

        /// <summary>
        /// 用于外部调用面板
        /// </summary>
        public static SaveImagePanelManager instance;

        [SerializeField]
        Camera mNormalViewCamera;
        [SerializeField]
        Camera mBirdViewCamera;

        /// <summary>
        /// Preview capture that is uploaded as small.png. CaptureCameraThread moves the existing
        /// m_EffectImageTexture here on its first progress-showing call, before the full-resolution
        /// capture replaces that field.
        /// </summary>
        Texture2D m_pPreviewTexture2D;

        /// <summary>
        /// 存储效果图还是全景图。
        /// </summary>
        private bool m_IsSaveEffectImage = true;
        [SerializeField]
        private Button m_MaskImageButton;

        /// <summary>
        /// Callbacks stored by EnableSaveImageUI. The success callback runs at the end of either
        /// save coroutine, whether or not the upload worked; the cancel callback runs after
        /// OnClickCancelSave closes the panel.
        /// </summary>
        Action onSaveImageFinished;
        Action onCancelSaveImage;

        #region 唤醒调用

        /// <summary>
        /// 当面板被唤醒做初始化
        /// </summary>
        private void OnEnable()
        {
            Debuger.Log("SaveImagePanelManager.OnEnable");
            // Turns off the TransMove component through UIManager while the dialog is shown;
            // OnDisable turns it back on.
            UIManager.SetTransMoveState(false);

            // The panorama option is offered when there is no SViewManage or it is in D3 mode; in
            // any other view mode the button is hidden.
            if (!SViewManage.instance)
            {
                m_SaveVRImageButton.gameObject.SetActive(true);
            }
            else
            {
                if (SViewManage.instance.GetViewMode() == SViewManage.view.D3)
                {
                    m_SaveVRImageButton.gameObject.SetActive(true);
                }
                else
                {
                    m_SaveVRImageButton.gameObject.SetActive(false);
                }
            }

        }

        private void OnDisable()
        {
            UIManager.SetTransMoveState(true);

            Debug.LogError("Disable!");
            // Drops the textures, preview sprite and paths so that a reopened dialog starts
            // without old captures; the PNG files already on disk are not deleted here.
            m_EffectImageTexture = null;
            m_VRImageTexture = null;
            m_DisplayCaptureResult.sprite = null;
            m_VRImageUrl = null;
            m_EffectImageUrl = null;
        }

        private void Awake()
        {
            // Static handle for other code; the most recently woken panel replaces any earlier
            // one.
            instance = this;
        }

        /// <summary>
        /// 开始按钮的监听事件。
        /// </summary>
        void StartListen()
        {
            Debuger.Log("SaveImagePanelManager.StartListen!");
            // Clearing first keeps repeated calls from adding the same handler twice, which would
            // fire a save or cancel twice per click.
            RemoveAllListener();

            m_CancelButton.onClick.AddListener(OnClickCancelSave);
            // A click on the background mask counts as cancel.
            m_MaskImageButton.onClick.AddListener(OnClickCancelSave);
            m_SaveButton.onClick.AddListener(OnClickSaveImage);
            m_SaveEffectImageButton.onClick.AddListener(OnClickChangeToEffectImage);
            m_SaveVRImageButton.onClick.AddListener(OnClickChangeToVRImage);

        }

        /// <summary>
        /// 移除所有的监听事件。
        /// </summary>
        void RemoveAllListener()
        {
            m_CancelButton.onClick.RemoveAllListeners();
            m_MaskImageButton.onClick.RemoveAllListeners();
            m_SaveButton.onClick.RemoveAllListeners();
            m_SaveVRImageButton.onClick.RemoveAllListeners();
            m_SaveEffectImageButton.onClick.RemoveAllListeners();
        }

        #endregion

        #region Public API

        /// <summary>
        /// 开始保存图片，这个函数会启项面板
        /// 将该面板初始化，并打开相Gameobject。
        /// </summary>
        /// <param name="_onSuccess"></param>
        /// <param name="_onCancel"></param>
        public void EnableSaveImageUI(Action _onSuccess = null, Action _onCancel = null)
        {
            // Activating first runs OnEnable, which decides whether the panorama button is
            // visible.
            this.gameObject.SetActive(true);

            SetSelectEffectImage();

            // The preview is captured at m_PreviewSize with no progress wait; this texture later
            // becomes the small upload, or the flat image sent with a panorama.
            CaptureEffectImage(new Rect(0, 0, m_PreviewSize.x, m_PreviewSize.y), false);

            // Must come after the capture, because CaptureEffectImage removes all listeners;
            // wiring the buttons earlier would leave them with no handlers.
            StartListen();

            this.onSaveImageFinished = _onSuccess;
            this.onCancelSaveImage = _onCancel;
        }

        /// <summary>
        /// 设置效果图为选中。
        /// </summary>
        public void SetSelectEffectImage()
        {
            // Swaps the gradient colours so the flat-image tab looks selected and the panorama tab
            // looks unselected; disabling and re-enabling each component runs its OnDisable and
            // OnEnable callbacks after the new colours are set.
            UiEffect.GradientColor g1 = m_SaveEffectImageButton.GetComponent<UiEffect.GradientColor>();
            g1.colorTop = m_SelectedTopColor;
            g1.colorBottom = m_SelectedBottomColor;
            g1.enabled = false;
            g1.enabled = true;

            UiEffect.GradientColor g2 = m_SaveVRImageButton.GetComponent<UiEffect.GradientColor>();
            g2.colorTop = m_NotSelectedTopColor;
            g2.colorBottom = m_NotSelectedBottomColor;
            g2.enabled = false;
            g2.enabled = true;

            m_IsSaveEffectImage = true;
            m_TitleText.text = "效果图";
            m_EffectText.color = m_SelectedTextColor;
            m_VRImageText.color = m_UnSelectedTextColor;
            m_EffectImageExternalObject.SetActive(true);
            m_VRImageExternalObject.SetActive(false);

            // Clears any chosen resolution, so after every switch of type the user must pick a
            // size again before OnClickSaveImage will go on.
            SelectedSaveImageType.ReleaseSelected();
        }

        /// <summary>
        /// 设置VR图片为选中。
        /// </summary>
        public void SetSelectVRImage()
        {

            Debuger.Log("SetSelectVRImage");

            // Mirror of SetSelectEffectImage with the tabs swapped; it changes only UI state and
            // m_IsSaveEffectImage, and no panorama is captured until save.
            UiEffect.GradientColor g1 = m_SaveVRImageButton.GetComponent<UiEffect.GradientColor>();
            g1.colorTop = m_SelectedTopColor;
            g1.colorBottom = m_SelectedBottomColor;
            g1.enabled = false;
            g1.enabled = true;


            UiEffect.GradientColor g2 = m_SaveEffectImageButton.GetComponent<UiEffect.GradientColor>();
            g2.colorTop = m_NotSelectedTopColor;
            g2.colorBottom = m_NotSelectedBottomColor;
            g2.enabled = false;
            g2.enabled = true;

            m_IsSaveEffectImage = false;
            m_EffectText.color = m_UnSelectedTextColor;
            m_VRImageText.color = m_SelectedTextColor;
            m_EffectImageExternalObject.SetActive(false);
            m_VRImageExternalObject.SetActive(true);
            m_TitleText.text = "全景图";

            SelectedSaveImageType.ReleaseSelected();
        }

        public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
        {
        }

        #endregion


        #region Private MethodList

        /// <summary>
        /// 当电击切换到VR图片
        /// </summary>
        private void OnClickChangeToVRImage()
        {
            SetSelectVRImage();
        }
        /// <summary>
        /// 当点击切换到效果图
        /// </summary>
        private void OnClickChangeToEffectImage()
        {
            SetSelectEffectImage();
        }

        /// <summary>
        /// 点击取消保存图片的监听事件。
        /// </summary>
        private void OnClickCancelSave()
        {
            // 删除之前的图片。
            if (m_VRImageUrl != null)
            {
                // Removes the PNGs already written by earlier captures; DeleteImage does nothing
                // when the file is absent.
                DeleteImage(m_VRImageUrl);
                m_VRImageUrl = null;
            }

            if (m_EffectImageUrl != null)
            {
                DeleteImage(m_EffectImageUrl);
                m_EffectImageUrl = null;
            }

            // Closes this panel through GalbevelUIManager by its registered name before notifying
            // the caller.
            PelteVio.GalbevelUIManager.Instance.DestoryUI("SaveImagePanel");

            if (onCancelSaveImage != null)
            {
                onCancelSaveImage();
            }
        }

        /// <summary>
        /// 点击保存图片的监听事件。
        /// </summary>
        private void OnClickSaveImage()
        {
            Debuger.Log("OnClickSaveImage!!!");
            // A resolution must be chosen first, because the save coroutines read the size from
            // the static selection.
            if (SelectedSaveImageType.m_SelectedSaveImageType == null)
            {
                MS.PromptBoxView_Show("请选择保存的尺寸", 2f, null);
                return;
            }

            // Unwiring the buttons before the coroutine starts stops a second click from launching
            // a second upload; the panel is destroyed at the end rather than rewired.
            RemoveAllListener();
            if (m_IsSaveEffectImage)
            {
                StartCoroutine(AddEffectImageThread());
            }
            else
            {
                StartCoroutine(AddVRImageThread());
            }

            Debuger.Log("Finish OnClickSaveImage!");
        }

        /// <summary>
        /// 上传效果图到服务器线程。
        /// </summary>
        /// <returns></returns>
        IEnumerator AddEffectImageThread()
        {
            // Reuses the path from the preview capture and falls back to the configured screenshot
            // path only when none is set.
            if (m_EffectImageUrl == null)
            {
                m_EffectImageUrl = Config.PathScreenShotsImg;
            }

            // 当前视角下的相机截图。
            Rect rect = new Rect(0, 0, SelectedSaveImageType.m_SelectedSaveImageType.m_ResolutionSize.x, SelectedSaveImageType.m_SelectedSaveImageType.m_ResolutionSize.y);

            // 截图。
            if (SViewManage.instance)
            {
                Debuger.LogError("当前的视角是:" + SViewManage.instance.GetViewMode().ToString());
            }
            // Same camera choice as CaptureEffectImage, except that mBirdViewCamera is used as
            // stored, so it relies on the preview capture or the inspector having set it. Because
            // _displayProgress defaults to true, this capture first moves the preview texture into
            // m_pPreviewTexture2D.
            if (!SViewManage.instance)
            {
                yield return StartCoroutine(CaptureCameraThread(Camera.main, rect, m_EffectImageUrl));
            }
            else if (SViewManage.instance.GetViewMode() == SViewManage.view.D3)
            {
                yield return StartCoroutine(CaptureCameraThread(Camera.main, rect, m_EffectImageUrl));
            }
            else
            {
                Debug.Log("SViewManage.instance.GetViewMode() : " + SViewManage.instance.GetViewMode().ToString());
                yield return StartCoroutine(CaptureCameraThread(mBirdViewCamera, rect, m_EffectImageUrl));
            }

            // CaptureCameraThread assigns this texture before it first yields, so the loop
            // normally passes at once.
            while (m_EffectImageTexture == null)
            {
                yield return new WaitForSeconds(0.1f);
            }

            //上传图片
            Debug.Log("=============== 这里我们去掉了一个语句，如果是有问题的话，检查一下这里！");

            HouseDesignManager.instance.CheckHouseDesignContent();

            // The images are attached to the sample house of the current house design.
            string _samplehouse_id = HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.id;
            JsonImage _jsonimage = new JsonImage();

            GalbevelProgressIndicator _indicator = GalbevelProgressIndicator.ShowUploadProgress();
            _indicator.ShowProgress("正在上传");
            bool _uploaded = false;

            // Small is the preview-size capture; big is the full capture at the chosen size, for
            // example 800 by 600 with the default SelectedSaveImageType size.
            byte[] _small = m_pPreviewTexture2D.EncodeToPNG();
            byte[] _big = m_EffectImageTexture.EncodeToPNG();

            bool run1 = true;
            bool run2 = true;
            bool succe1 = false;
            bool succe2 = false;

            string url1 = null;
            string url2 = null;

            // The callbacks only set flags, and the coroutine polls run1 every 0.1 s, so the two
            // uploads run one after the other. This file's progress is scaled into the first third
            // of the bar; for example, half done shows 0.167. The error callback ends the wait
            // with succe1 still false.
            AutoInterface.UploadFile("small.png", _small, FileInterface.FileType.image, (progress) =>
            {
                _indicator.SetProgress(0.0f + progress / 3);
            }, (url) =>
            {
                url1 = url;
                succe1 = true;
                run1 = false;
            }, (errMsg) =>
            {
                run1 = false;
            });

            while (run1)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // The second upload fills the next third: when progress reaches 1, the bar shows 0.33
            // + 0.33 = 0.66.
            AutoInterface.UploadFile("big.png", _big, FileInterface.FileType.image, (progress) =>
            {
                _indicator.SetProgress(0.33f + progress / 3);
            }, (url) =>
            {
                url2 = url;
                succe2 = true;
                run2 = false;
            }, (errMsg) =>
            {
                run2 = false;
            });

            while (run2)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // An upload failure is only logged here; the flow still continues to the record step,
            // which decides _uploaded.
            if (succe1 && succe2)
            {

            }
            else
            {
                Debug.Log("上传图片出错");
            }

            Debug.Log("Add Image To _samplehouse_id: " + _samplehouse_id);

            // The photo is recorded against the sample house only when both file uploads
            // succeeded.
            yield return new WaitForAction(() =>
            {
                _uploaded = succe1 && succe2 && AutoInterface.AddSampleHousePhoto(_samplehouse_id, out _jsonimage, url1, url2);
            });
            Debug.LogError("UploadImage : " + _jsonimage.toString());

            // On success, the returned JsonImage joins the design's image list and
            // AddNewEffectImage is broadcast with it.
            if (_uploaded)
            {
                _indicator.HideProgress();
                MS.PromptBoxView_Show("图片保存成功", 2f, null);

                
                HouseDesignManager.instance.JsonImageList.Add(_jsonimage);
                PelteVio.PelteVio.SendEvent(ConstEventName.AddNewEffectImage, _jsonimage);
            }
            else
            {
                _indicator.HideProgress();
                MS.PromptBoxView_Show("图片保存失败，请等会尝试！", 2f, null);
                Debug.LogError("上传图片错误！");
            }

            // Clears every capture field so Resources.UnloadUnusedAssets can release Texture2D
            // objects that nothing references any more; the local PNG files stay on disk.
            m_EffectImageTexture = null;
            m_EffectImageUrl = null;
            m_VRImageTexture = null;
            m_VRImageUrl = null;
            m_pPreviewTexture2D = null;
            Resources.UnloadUnusedAssets();

            GalbevelUIManager.Instance.DestoryUI("SaveImagePanel");

            if (onSaveImageFinished != null)
            {
                onSaveImageFinished();
            }
        }

        /// <summary>
        /// 上传VR图片到服务器
        /// </summary>
        /// <returns></returns>
        IEnumerator AddVRImageThread()
        {
            // Saved so the camera can be put back after the panorama capture.
            Quaternion oldCamRoat = Camera.main.transform.rotation;

            // Levels the camera while keeping its heading: forward is projected onto the
            // horizontal plane, and the camera looks at a point 3 units along it. For a camera
            // pitched 30 degrees down, forward (0, -0.5, 0.87) becomes (0, 0, 1), so the pitch
            // drops to zero.
            Camera.main.transform.LookAt(Camera.main.transform.position + Vector3.ProjectOnPlane(Camera.main.transform.forward, Vector3.up).normalized * 3f);

            RemoveAllListener();
            m_IsSaveEffectImage = false;

            // LS360VRCamera writes the panorama to this configured path, and CaptureVRCameraThread
            // watches that file.
            m_VRImageUrl = Config.PathFullViewImg;
            Debuger.Log("m_VRImageUrl：" + m_VRImageUrl);
            LSToolKit.LS360VRCamera cam360 = LSToolKit.LS360VRCamera.Instance();
            if (!cam360)
            {
                Debuger.LogError("no find LS360VRCamera");
            }
            // Falls back to the main camera when the 360 rig has no target.
            if (!cam360.targetCamera)
            {
                Debuger.LogError("360Camera is Null");
                cam360.targetCamera = Camera.main;
            }
            // The width comes from the chosen size; no height is set here.
            cam360.stillResolutionWidth = (int)SelectedSaveImageType.m_SelectedSaveImageType.m_ResolutionSize.x;
            cam360.My_CaptureScreens360(Camera.main.transform.position, m_VRImageUrl);

            yield return StartCoroutine(CaptureVRCameraThread());

            // m_EffectImageTexture here is the preview captured by EnableSaveImageUI, so that
            // image is the flat picture sent along with the panorama.
            while (m_EffectImageTexture == null)
            {
                yield return new WaitForSeconds(0.1f);
            }

            while (m_VRImageTexture == null)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // The rotation is restored before the upload, once both images are in memory.
            Camera.main.transform.rotation = oldCamRoat;

            // The upload and its result handling belong to APIConnection.AddVRImage; this
            // coroutine waits for it and then closes the panel.
            yield return StartCoroutine(APIConnection.instance.AddVRImage(m_EffectImageTexture, m_EffectImageUrl, m_VRImageTexture, m_VRImageUrl));

            m_EffectImageTexture = null;
            m_EffectImageUrl = null;
            m_VRImageTexture = null;
            m_VRImageUrl = null;

            GalbevelUIManager.Instance.DestoryUI("SaveImagePanel");
            if (onSaveImageFinished != null)
            {
                onSaveImageFinished();
            }
        }

        /// <summary>
        /// 截取效果图。
        /// </summary>
        /// <param name="rect">截取图片的范围。</param>
        private void CaptureEffectImage(Rect rect, bool _displayProgress = true)
        {
            if (Camera.main == null)
            {
                Debug.LogError("Try to CaptureEffectImage but Camera.main is null!");
            }

            // Removes the button listeners; callers rewire afterwards, as EnableSaveImageUI does.
            RemoveAllListener();

            m_IsSaveEffectImage = true;
            // The path is read fresh from Config on each capture.
            m_EffectImageUrl = Config.PathScreenShotsImg;

            Debuger.Log("m_EffectImageUrl：" + m_EffectImageUrl);

            // Uses the main camera in D3 mode or when there is no SViewManage; otherwise it uses
            // the bird-view camera, fetched once from SViewManage and cached in the field.
            if (!SViewManage.instance)
            {
                StartCoroutine(CaptureCameraThread(Camera.main, rect, m_EffectImageUrl, _displayProgress));
            }
            else if (SViewManage.instance.GetViewMode() == SViewManage.view.D3)
            {
                StartCoroutine(CaptureCameraThread(Camera.main, rect, m_EffectImageUrl, _displayProgress));
            }
            else
            {
                if (mBirdViewCamera == null)
                {
                    mBirdViewCamera = SViewManage.instance.GetBirdViewCamera();
                }
                StartCoroutine(CaptureCameraThread(mBirdViewCamera, rect, m_EffectImageUrl, _displayProgress));
            }

        }

        /// <summary>
        /// 截取VR图片
        /// </summary>
        private void CaptureVRImage()
        {
            // Same setup as AddVRImageThread, but without levelling the camera or setting the
            // width, and it returns early when no LS360VRCamera exists.
            RemoveAllListener();
            m_IsSaveEffectImage = false;
            m_VRImageUrl = Config.PathFullViewImg;
            Debuger.Log("m_VRImageUrl：" + m_VRImageUrl);
            LSToolKit.LS360VRCamera cam360 = LSToolKit.LS360VRCamera.Instance();
            if (!cam360)
            {
                Debuger.LogError("no find LS360VRCamera");
                return;
            }
            if (!cam360.targetCamera)
            {
                Debuger.LogError("360Camera is Null");
                cam360.targetCamera = Camera.main;
            }
            cam360.My_CaptureScreens360(Camera.main.transform.position, m_VRImageUrl);

            StartCoroutine(CaptureVRCameraThread());
        }

        #endregion

        #region Private MethodList

        /// <summary>
        /// 截取VR图片的协程
        /// </summary>
        /// <returns></returns>
        IEnumerator CaptureVRCameraThread()
        {
            // Shows a progress dialog until the panorama file has been written and loaded into
            // m_VRImageTexture.
            MaterialUI.DialogProgress dialog = MaterialUI.DialogManager.ShowProgressLinear("正在生成全景图", "运行中", MaterialUI.MaterialIconHelper.GetIcon(MaterialUI.MaterialIconEnum.HOURGLASS_EMPTY), false);
            // Polls every 0.05 s; the loop ends only when the file exists and the 360 camera no
            // longer reports that it is capturing.
            while (true)
            {
                yield return new WaitForSeconds(0.05f);
                Debuger.Log("Wait Capture VR Image!");
                if (File.Exists(m_VRImageUrl) && !LSToolKit.LS360VRCamera.Instance().Capturing)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
            string url = "file://" + m_VRImageUrl;
            Debuger.LogError("m_VRImageUrl: " + m_VRImageUrl);
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debuger.LogError(url);
                Debuger.LogError(www.error);

            }
            // Setting this field ends the wait loop in AddVRImageThread.
            m_VRImageTexture = www.texture;
            Debuger.Log("Finish Load VR Image!");
            www.Dispose();
            dialog.Hide();
            yield return null;
        }

        /// <summary>
        /// 截取相机视图线程
        /// 如果大小为0，就全部显示
        /// </summary>
        /// <param name="camera"> 要截取的相机数据。</param>
        /// <param name="rect"> 截取的范围。 </param>
        /// <param name="path"> 截取图片的路径。</param>
        /// <returns></returns>
        IEnumerator CaptureCameraThread(Camera camera, Rect rect, string path, bool _displayProgress = true)
        {
            MaterialUI.DialogProgress dialog = null;

            if (_displayProgress)
            {

                // On the first progress-showing call, the texture from the earlier preview capture
                // is kept as the preview before the new capture replaces the field below.
                if(m_pPreviewTexture2D == null && m_EffectImageTexture != null)
                {
                    m_pPreviewTexture2D = m_EffectImageTexture;
                }
            }


            float showDialogTime = Time.time;

            // Renders off-screen at the requested size, for example 800 by 600 with a 24-bit depth
            // buffer, so the size does not depend on the screen.
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
            camera.targetTexture = rt;
            camera.Render();
            // ReadPixels copies from RenderTexture.active, so the render target must be made
            // active first; a rect at (0, 0) reads from the corner of that texture.
            RenderTexture.active = rt;
            

            m_EffectImageTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            m_EffectImageTexture.ReadPixels(rect, 0, 0);
            m_EffectImageTexture.Apply();
            // Restoring both targets sends the camera back to screen rendering; the RenderTexture
            // is destroyed at once because it is not reused.
            camera.targetTexture = null;
            RenderTexture.active = null;
            UnityEngine.Object.DestroyImmediate(rt);

            // 显示截图。
            m_DisplayCaptureResult.sprite = Sprite.Create(m_EffectImageTexture, new Rect(0, 0, m_EffectImageTexture.width, m_EffectImageTexture.height), new Vector2(0.5f, 0.5f));

            // PNG copy on disk at path; OnClickCancelSave deletes it through DeleteImage.
            byte[] bytes = m_EffectImageTexture.EncodeToPNG();
            string filename = path;
            File.WriteAllBytes(filename, bytes);

            if (_displayProgress)
            {
                // Holds the coroutine until a second has passed since it began. Nothing above
                // yields and Time.time stays fixed within a frame, so the wait is the full 1 s.
                if (Time.time - showDialogTime < 1)
                {
                    yield return new WaitForSeconds(1 - (Time.time - showDialogTime));
                }
                if (dialog != null)
                {
                    dialog.Hide();
                } 
            }
            yield return null;
        }

        #endregion

        /// <summary>
        /// 成功了返回True。
        /// </summary>
        /// <param name="_url"></param>
        /// <returns></returns>
        public static bool DeleteImage(string _url)
        {
            // Returns true only when the file existed and was deleted; a missing path returns
            // false.
            if (System.IO.File.Exists(_url))
            {
                System.IO.File.Delete(_url);
                return true;
            }
            return false;
        }
    }
}
