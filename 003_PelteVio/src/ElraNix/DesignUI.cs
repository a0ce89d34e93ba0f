/*
 * Controls the design screen's toolbar: view switching, saving, QR sharing, shop, snapshots and
 * exit. Awake publishes the instance, and Start binds the buttons. View changes go through SetView
 * to SViewManage, while the two SelectedButtonState fields mirror which view is active. The save
 * paths first check HasEffectImage, then load a save dialog and configure its MCtrlSaveDesign with
 * a SaveType. All of these paths read HouseDesignManager.instance and its
 * CurrentHouseDesignContent.
 */
using UnityEngine;
using UnityEngine.UI;
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviVex;
using System;
using GalbeZo;
using PelteVio;
using MaterialUI;

namespace ElraNix
{
public class DesignUI : UIInterface
{
    /// <summary>
    /// The most recently awakened DesignUI; product tiles reach m_ProductDetailsUI2 through it.
    /// </summary>
    public static DesignUI instance;

    // 引用区域
    public ProductCategoryUI m_ProductCategoryUI;

    public ProductDetailsUI2 m_ProductDetailsUI2;

    [SerializeField]
    private GameObject m_SaveScenePanel;
    [SerializeField]
    private DesignSave m_DesignSave;
    [SerializeField]
    private Button m_SaveWorkDesignButton;

    [SerializeField]
    private Button m_SaveSceneButton;
    [SerializeField]
    private Button m_SaveAsNewButton;
    [SerializeField]
    private Button m_OverwriteSaveButton;

    [SerializeField]
    private Button m_ExitDesignButton;
    [SerializeField]
    private Button m_ShopButton;

    [SerializeField]
    private GameObject m_ShopPanel;
    [SerializeField]
    private GameObject m_NoEffectImageNotice;
    [SerializeField]
    private Button m_pSnapShotBtn;
    [SerializeField]
    private Button m_pShareQRCode;

    public void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        m_SaveSceneButton.onClick.AddListener(OnClickSaveScene);
        m_ExitDesignButton.onClick.AddListener(ExitDesign);
        m3DViewButton.onClick.AddListener(OnClick3DButton);
        mTopViewButton.onClick.AddListener(OnClickBridViewButton);
        m_ShopButton.onClick.AddListener(OnClickShopList);
        m_SaveAsNewButton.onClick.AddListener(OnClickSaveAsNewSceneButton);
        m_OverwriteSaveButton.onClick.AddListener(OnClikcOverriteSaveButton);
        m_SaveWorkDesignButton.onClick.AddListener(OnClickSaveDesign);
        // When the snapshot button is unassigned, a scene object named CameraBtn is used; if
        // neither exists, only an error is logged.
        if (m_pSnapShotBtn == null)
        {
            GameObject cameraBtn = GameObject.Find("CameraBtn");
            if (cameraBtn != null)
            {
                m_pSnapShotBtn = cameraBtn.GetComponent<Button>();
            }
        }

        if (m_pSnapShotBtn != null)
        {
            m_pSnapShotBtn.onClick.AddListener(OnSnapShotBtnClicked);
        }
        else
        {
            Debug.LogError("m_pSnapShotBtn is not set!");
        }

        // The share button is optional and is skipped when unassigned.
        if(m_pShareQRCode != null)
        {
            m_pShareQRCode.onClick.AddListener(OnClickShowQRCode);
        }
    }

    /// <summary>
    /// Switching to the 3D view on disable leaves the view and the button states set to 3D.
    /// </summary>
    public void OnDisable()
    {
        Debuger.Log("DesignUI OnDisable! with gameobject：" + gameObject.name);
        OnClick3DButton();
    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// VR mode requires SViewManage.IsConnectVIVE to be true; otherwise a two-second prompt appears
    /// and the view stays unchanged.
    /// </summary>
    public void OnClickVRButton()
    {
        if (!SViewManage.instance.IsConnectVIVE())
        {
            GalbeZo.Api.PromptBoxView_Show("需要先连接HTC VIVE 才能使用VR漫游功能哦！", 2.0f);
            return;
        }
        SetView(SViewManage.view.VR);
    }

    public void OnClick3DButton()
    {
        Debuger.Log("切换视角的时候的提示取消了！");
        SetView(SViewManage.view.D3);
        m3DViewState.Select();
        mTopViewState.UnSelected();
    }

    /// <summary>
    /// Both the vertical and the bird view mark the top-view state as selected; Start binds the
    /// top-view button to the bird view.
    /// </summary>
    public void OnClickVerticalViewButton()
    {
        SetView(SViewManage.view.Vertical);

        m3DViewState.UnSelected();
        mTopViewState.Select();
    }
    public void OnClickBridViewButton()
    {
        SetView(SViewManage.view.BridView);

        m3DViewState.UnSelected();
        mTopViewState.Select();
    }

    [SerializeField]
    private Button mTopViewButton;
    [SerializeField]
    private Button m3DViewButton;

    [SerializeField]
    private SelectedButtonState mTopViewState;
    [SerializeField]
    private SelectedButtonState m3DViewState;

    /// <summary>
    /// Uses Unity's object truth test, so a missing or destroyed SViewManage is logged and the
    /// request is dropped.
    /// </summary>
    private void SetView(SViewManage.view viewMode)
    {
        if (!SViewManage.instance)
        {
            Debuger.LogError("未设置视觉管理");
            return;
        }

        SViewManage.instance.SetView(viewMode);
    }

    /// <summary>
    /// Sharing needs saved content whose sample house has a non-empty id; otherwise a "save first"
    /// prompt appears. A null jsonSampleHouse throws inside the try, and the catch shows the same
    /// prompt.
    /// </summary>
    private void OnClickShowQRCode()
    {
        Debug.Log("OnClickShowQRCode!");

        if (HouseDesignManager.instance.CurrentHouseDesignContent == null)
        {
            GalbeZo.Api.PromptBoxView_Show("请先保存样板间！", 2.0f);
            return;
        }

        try
        {
            if (!String.IsNullOrEmpty(HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.id))  //说明不是本地保存
            {
                // The QR panel is loaded under the object named MainUIPrefabsLoader and given the
                // kind "house" and the sample house id.
                GameObject go = GalbevelUIManager.Instance.LoadUI("ShareQRCodeUI", GalbevelUIManager.Instance.GetGameObjectByName("MainUIPrefabsLoader").transform);

                go.SetActive(true);

                go.GetComponent<ShareQRCodeUI>().SetData("house", HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.id);
            }
            else
            {
                GalbeZo.Api.PromptBoxView_Show("请先保存样板间！", 2.0f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            GalbeZo.Api.PromptBoxView_Show("请先保存样板间！", 2.0f);
        }
    }





    // 方法区域
    public override void InitUI()
    {
        // Initialization loads the category data for the product panel.
        m_ProductCategoryUI.LoadCatagoryData();
    }
    public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
    {

    }
    /// <summary>
    /// Decides which save choices to show; without an effect image, a notice panel opens instead.
    /// When isOnlyCanOverriteSave is set, it goes straight to the save-as-new dialog with both
    /// choice buttons hidden. When isAlreadySaveAsNew is set, it shows the save-as-new button and
    /// leaves the overwrite button as it was. Otherwise both choices appear.
    /// </summary>
    private void OnClickSaveDesign()
    {
        if (!HasEffectImage())
        {
            GalbevelUIManager.Instance.LoadUI("NoticePanelPrefab", GalbevelUIManager.Instance.NormalUICanvas.transform);
            return;
        }
        if (HouseDesignManager.instance != null)
        {
            if (HouseDesignManager.instance.isOnlyCanOverriteSave)   //如果是场景库导入的临时的样板间
            {
                OnClickSaveAsNewSceneButton();
                this.m_SaveAsNewButton.gameObject.SetActive(false);
                this.m_OverwriteSaveButton.gameObject.SetActive(false);
            }
            else if (HouseDesignManager.instance.isAlreadySaveAsNew)  //如果之前已经另存成新的了
            {
                this.m_SaveAsNewButton.gameObject.SetActive(true);
            }
            else    //正常情况
            {
                this.m_SaveAsNewButton.gameObject.SetActive(true);
                this.m_OverwriteSaveButton.gameObject.SetActive(true);
            }
        }
        else
        {
            GalbeZo.Api.PromptBoxView_Show("系统遇到问题，请关闭客户端重新尝试！", 2.0f);
        }
    }
    public void OnClickSaveScene()
    {
        if (!HasEffectImage())
        {
            GalbevelUIManager.Instance.LoadUI("NoticePanelPrefab", GalbevelUIManager.Instance.NormalUICanvas.transform);
            return;
        }
        SaveType savetype = SaveType.OverwriteSaveHouseDesign;
        // A design with no content or no sample house yet is new and must be saved as new.
        // Otherwise overwrite is chosen only when the current user owns it, so other users'
        // designs are never overwritten.
        if (HouseDesignManager.instance.CurrentHouseDesignContent == null || HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse == null)
        {
            savetype = SaveType.SavaAsNewHouseDesign;
        }
        else
        {
            String user_id = HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.belong_user;
            MelviVex._jsonData.JsonToken token = MelviVex.AutoInterface.GetToken();
            if (token.user_id.Equals(user_id))
            {
                Debug.Log("============================Define overwrite!");
                savetype = SaveType.OverwriteSaveHouseDesign;
            }
            else
            {
                Debug.Log("============================Define save as new !");
                savetype = SaveType.SavaAsNewHouseDesign;
            }
        }
        // Each call loads a fresh dialog and sets its MCtrlSaveDesign to quit on save, which the
        // two choice-button paths do not do. The ?. passes a null house type and sample house when
        // there is no content.
        m_SaveScenePanel = GalbevelUIManager.Instance.LoadUI("mui_dialog_saveto_mydesign(green)", GalbevelUIManager.Instance.NormalUICanvas.transform);
        MCtrlSaveDesign helper = m_SaveScenePanel.GetAddComponent<MCtrlSaveDesign>();
        helper.isQuitWhenSave = true;

        helper.InitUI(HouseDesignManager.instance.CurrentHouseDesignContent?.jsonHouseType, HouseDesignManager.instance.CurrentHouseDesignContent?.jsonSampleHouse, savetype);
    }

    /// <summary>
    /// Hides both choice buttons and opens the save dialog fixed to save as new; OnClickSaveDesign
    /// also calls this.
    /// </summary>
    public void OnClickSaveAsNewSceneButton()
    {
        m_SaveAsNewButton.gameObject.SetActive(false);
        m_OverwriteSaveButton.gameObject.SetActive(false);
        m_SaveScenePanel = GalbevelUIManager.Instance.LoadUI("mui_dialog_saveto_mydesign(green)", GalbevelUIManager.Instance.NormalUICanvas.transform);
        MCtrlSaveDesign helper = m_SaveScenePanel.GetAddComponent<MCtrlSaveDesign>();
        helper.InitUI(HouseDesignManager.instance.CurrentHouseDesignContent?.jsonHouseType, HouseDesignManager.instance.CurrentHouseDesignContent?.jsonSampleHouse, SaveType.SavaAsNewHouseDesign);
    }
    /// <summary>
    /// Same as OnClickSaveAsNewSceneButton, but with the overwrite save type.
    /// </summary>
    public void OnClikcOverriteSaveButton()
    {
        m_SaveAsNewButton.gameObject.SetActive(false);
        m_OverwriteSaveButton.gameObject.SetActive(false);
        m_SaveScenePanel = GalbevelUIManager.Instance.LoadUI("mui_dialog_saveto_mydesign(green)", GalbevelUIManager.Instance.NormalUICanvas.transform);
        MCtrlSaveDesign helper = m_SaveScenePanel.GetAddComponent<MCtrlSaveDesign>();
        helper.InitUI(HouseDesignManager.instance.CurrentHouseDesignContent?.jsonHouseType, HouseDesignManager.instance.CurrentHouseDesignContent?.jsonSampleHouse, SaveType.OverwriteSaveHouseDesign);

    }
    /// <summary>
    /// result starts true, meaning no image was found. It is cleared when JsonImageList has entries
    /// or the sample house has pictures_effect, and its negation is returned. For example, an empty
    /// JsonImageList with a pictures_effect of length 2 gives result false, so true is returned.
    /// With both empty, false is returned and the callers open the notice panel.
    /// </summary>
    private bool HasEffectImage()
    {
        bool result = true;

        if (HouseDesignManager.instance.JsonImageList != null && HouseDesignManager.instance.JsonImageList.Count > 0)
        {
            result = false;
        }
        else
        {
            if (HouseDesignManager.instance.CurrentHouseDesignContent != null)
            {
                if (HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse != null)
                {
                    if (HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.pictures_effect != null
                        && HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.pictures_effect.Length > 0)
                    {
                        result = false;
                    }
                }
            }
        }

        return !result;
    }
    // 退出到选择界面
    public void ExitDesign()
    {
        // Leaves for the main page only after the user confirms the message box; nothing is saved.
        GalbeZo.Api.MessageBox_Show("亲，确定直接退出设计，不进行保存么？", "提示", delegate
        {
            //退出设计场景和保存模型提醒框挂了.因为那两个都是DesignUI的子节点
            UIManager.instance.GotoMainPage();
        });
    }

    public void OnClickShopList()
    {
        GalbevelUIManager.Instance.LoadUI("CartPanel", GalbevelUIManager.Instance.NormalUICanvas.transform);
    }

    /// <summary>
    /// Hides both save choice buttons.
    /// </summary>
    public void QuitSaveDesignPanel()
    {
        m_OverwriteSaveButton.gameObject.SetActive(false);
        m_SaveAsNewButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the snapshot panel, activates it and enables its save-image UI through
    /// SaveImagePanelManager.
    /// </summary>
    private void OnSnapShotBtnClicked()
    {
        GameObject UI = GalbevelUIManager.Instance.LoadUI("SaveImagePanel", GalbevelUIManager.Instance.NormalUICanvas.transform);
        UI.SetActive(true);
        var saveImagePanelManager = UI.GetComponent<SaveImagePanelManager>();
        saveImagePanelManager.EnableSaveImageUI();
    }
}
}
