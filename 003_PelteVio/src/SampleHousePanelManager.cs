/*
 * Runs the operations panel inside a list entry. Its four buttons forward to MyDesignPrefabControl
 * on the parent object, and Delete asks for confirmation first. InitDisplay only sets which
 * buttons are visible; their listeners are attached once in Start. Disabling the panel resets the
 * parent's open button icon so it matches a closed panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ElraNix;
using PelteVio.UI;

public class SampleHousePanelManager : MonoBehaviour {

    [SerializeField]
    private Button DeleteButton;
    [SerializeField]
    private Button CopyHouseButton;
    [SerializeField]
    private Button CopySampleHouseButton;
    [SerializeField]
    private Button ViewInfoButton;
    
    // Use this for initialization
    void Start ()
    {
        this.DeleteButton.onClick.AddListener(Delete);
        this.CopyHouseButton.onClick.AddListener(CopyHouse);
        this.CopySampleHouseButton.onClick.AddListener(CopySampleHouse);
        this.ViewInfoButton.onClick.AddListener(ViewInfo);
    }

    public void InitDisplay(bool _activeDeleteButton, bool _activeCopyHouseButton, bool _activeCopySampleHouseButton, bool _activeViewInfoButton)
    {
        this.DeleteButton.gameObject.SetActive(_activeDeleteButton);
        this.CopyHouseButton.gameObject.SetActive(_activeCopyHouseButton);
        this.CopySampleHouseButton.gameObject.SetActive(_activeCopySampleHouseButton);
        this.ViewInfoButton.gameObject.SetActive(_activeViewInfoButton);
    }

    public void OnDisable()
    {
        // Requires the parent object to carry MyDesignPrefabView, or this throws each time the
        // panel is hidden.
        this.gameObject.transform.parent.GetComponent<MyDesignPrefabView>().ChangeOpenButtonSpriteToOpen();
    }

    public void Delete()
    {
        // The parent's Delete is looked up when the dialog is built but runs only if OK is
        // clicked.
        UIOKCancelBox.Instance.ShowUI(new UIOKCancelBox.UIDataInput()
        {
            title = "提示",
            message = "确定要删除此户型图吗？",
            OnClickOKButton = gameObject.transform.parent.GetComponent<MyDesignPrefabControl>().Delete
        });
    }

    public void CopyHouse()
    {
        this.gameObject.transform.parent.GetComponent<MyDesignPrefabControl>().CopyHouseType();
    }

    public void CopySampleHouse()
    {
        this.gameObject.transform.parent.GetComponent<MyDesignPrefabControl>().CopySampleHouse();
    }

    public void ViewInfo()
    {
        this.gameObject.transform.parent.GetComponent<MyDesignPrefabControl>().ViewDetails();
    }
    
}
