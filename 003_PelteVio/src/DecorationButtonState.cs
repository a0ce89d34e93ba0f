/*
 * Controls the button that leaves the 2D plan for 3D decoration. CanDecoration events tint the
 * image and set the button's interactable flag. A click first calls Create3DHouse.GetBlueJson,
 * then checks PaintHouseDataLoader.m_pJsonHouseType. A record with no id, or one whose belong_user
 * differs from the token's user_id, leads to a message box that opens the save-as-new UI. A record
 * the current user owns gets a dialog: OK overwrites the saved data, and Cancel loads the
 * decoration scene without saving.
 */
using UnityEngine;
using UnityEngine.UI;
using GalbeZo;
using MelviVex;
using Newtonsoft.Json;
using ElraNix;
using PelteVio;
using PelteVio.UI;

public class DecorationButtonState : MonoBehaviour
{
    [SerializeField]
    private Color m_pEnableColor;
    [SerializeField]
    private Color m_pDisableColor;
    [SerializeField]
    private Button m_pDecorationBtn;
    [SerializeField]
    private Image m_pImage;

    private void Start()
    {
        // The button starts non-interactable until a CanDecoration event enables it.
        OnStateChange(false);
        m_pDecorationBtn.onClick.AddListener(Decoration);
    }

    private void OnEnable()
    {
        // Paired with the unregister in OnDisable, so state changes are followed only while
        // enabled.
        PelteVio.PelteVio.RegisterEvent(ConstEventName.CanDecoration, OnStateChange);
    }

    private void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.CanDecoration, OnStateChange);
    }

    private void OnStateChange(object _obj)
    {
        // The payload must be a boxed bool.
        bool state = (bool)_obj;
        if (state)
        {
            m_pImage.color = m_pEnableColor;
            m_pDecorationBtn.interactable = true;
        }
        else
        {
            m_pImage.color = m_pDisableColor;
            m_pDecorationBtn.interactable = false;
        }
    }

    private void Decoration()
    {
        Create3DHouse.GetBlueJson();

        // A missing record or empty id means there is nothing to overwrite, so the user must save
        // first.
        if (PaintHouseDataLoader.m_pJsonHouseType == null ||
           string.IsNullOrEmpty(PaintHouseDataLoader.m_pJsonHouseType.id))
        {
            Api.MessageBox_ShowModal(
                "您需要先保存，才能进入设计。",
                "提示",
                () =>
                {
                    OpenSavePaintedResultUI();
                }
            );
        }
        else
        {
            Debug.Log("跳转到3D装修之前，先保存当前的户型资料！");

            // Only the owner of the record may overwrite it; other users must save a new copy.
            if (PaintHouseDataLoader.m_pJsonHouseType.belong_user
                                        .Equals(
                                            MelviVex.AutoInterface
                                                                 .GetToken()
                                                                 .user_id
                                               )
               )
            {
                // OK saves over the existing record; Cancel goes straight to decoration with the
                // data as last saved.
                UIOKCancelBox.Instance.ShowUI(new UIOKCancelBox.UIDataInput
                {
                    title = "提示",
                    message = "进入3D装修之前，保存修改的户型数据么？",
                    OnClickOKButton = OverwriteSaveBackground,
                    OnClickCancelButton = EnterToDecroration,
                });
            }
            else
            {
                Api.MessageBox_ShowModal(
                    "您需要先保存，才能进入设计。"
                    , "提示",
                    () =>
                    {
                        OpenSavePaintedResultUI();
                    }
                );
            }
        }
    }

    public void OpenSavePaintedResultUI()
    {
        // The save UI is opened through the event bus, with the save-as-new type as payload.
        PelteVio.PelteVio.SendEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI, SaveType.SavaAsNewHouseDesign);
    }

    private void OverwriteSaveBackground()
    {
        // If the manager is missing, only an error is logged and nothing is saved.
        if (HouseDesignManager.instance != null)
        {
            HouseDesignManager.instance.OverwriteSaveBeforeDecroration();
        }
        else
        {
            Debug.LogError("HouseDesignManager.instance == null");
        }
    }

    private void EnterToDecroration()
    {

        // Converts the current house-type record into design content and loads the scene with it
        // and the value 5.
        HouseDesignManager.instance.LoadScene(
            ElraNix.DataNotConfuser.HouseDesignContent.GetHouseDesignContent(PaintHouseDataLoader.m_pJsonHouseType),
            5);
    }
}
