/*
 * This is one cell in a search-result scroll list. Hovering shows the collect button and the
 * Outline, and reports the cell's index to the Mui_FamilySearch ancestor. Leaving hides the button
 * unless the item is collected, and keeps the outline only when isCanClicked is set. The collect
 * button flips the icon and isCollect, notifies the parent, and sends SearchSampleHouse_Favor plus
 * OnClickItemFavoButtonEvent. While enabled, the cell listens for a global event and clicks itself
 * when the payload's type and house_id match its own. It needs an Outline component and a
 * Mui_FamilySearch ancestor.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MaterialUI;
using PelteVio;
using NorreVia.EventSystems;

public class ScrollrectItem :MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Button collectButton = null;
    public Image image = null;
    public Color onClickCol;
    public bool isCollect = false;
    public int index;
    public Image defaultimage;
    //存放风格户型
    public int type = 2;
    public string house_id;//当前户型的id
    public VectorImage cancleCollectImage = null;
    public VectorImage collectImage = null;
    public bool isCanClicked = false;
    public event EventHandler<UnityEventArgs<UIDataFamilySearchItem>> OnClickItemButtonEvent;
    public event EventHandler<UnityEventArgs<UIDataFamilySearchItem>> OnClickItemFavoButtonEvent;

    void Start()
    {
        collectButton.onClick.AddListener(OnClick_collectButton);
    }
    /// <summary>
    /// If no Image was assigned in the inspector, the cell falls back to the Image on its own
    /// object.
    /// </summary>
    void Awake()
    {
        if (image==null)
        {
            image = transform.GetComponent<Image>();
        }
    }


    /// <summary>
    /// This raises OnClickItemButtonEvent only while the Outline is off; otherwise it just logs.
    /// The payload's imageURL is filled from the Image component's object name.
    /// </summary>
    void OnClick_ItemButton()
    {
        Debug.Log("OnClick_ItemButton");
        if (!transform.GetComponent<Outline>().enabled)
        {

            if (OnClickItemButtonEvent != null)
            {
                UIDataFamilySearchItem _item = new UIDataFamilySearchItem
                {
                    type = this.type,
                    isCollect = this.isCollect,
                    house_id = this.house_id,
                    index = this.index,
                    imageURL = this.GetComponent<Image>().name
                };
                OnClickItemButtonEvent(this, new UnityEventArgs<UIDataFamilySearchItem>(_item));
            }
        }
        else
        {
            Debug.Log("transform.GetComponent<Outline>().enabled : " + transform.GetComponent<Outline>().enabled);
        }

    }
    /// <summary>
    /// This index identifies the cell in every callback to Mui_FamilySearch.
    /// </summary>
    public void Init(int index)
    {
        this.index = index;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (collectButton!=null&& collectButton.gameObject.activeInHierarchy==false)
        {
            collectButton.gameObject.SetActive(true);
        }
        GetComponentInParent<Mui_FamilySearch>().OnFamilySearchItemMouseEnter(index);
        if (this.transform.GetComponent<Outline>().enabled == false)
        {
            this.GetComponent<Outline>().enabled = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (collectButton != null && collectButton.gameObject.activeInHierarchy && isCollect==false)
        {
            collectButton.gameObject.SetActive(false);
        }
        if (collectButton != null && isCollect)
        {
            collectButton.gameObject.SetActive(true);
        }
        // The net effect is that a visible outline stays only when isCanClicked is true, and an
        // outline that is already off stays off.
        if (transform.GetComponent<Outline>().enabled==true && isCanClicked)
        {
            transform.GetComponent<Outline>().enabled = true;
        }
        else if (transform.GetComponent<Outline>().enabled == true && isCanClicked == false)
        {
            transform.GetComponent<Outline>().enabled = false;
        }

        GetComponentInParent<Mui_FamilySearch>().OnFamilySearchItemMouseExit(index);
    }

    /// <summary>
    /// The branch is chosen by which icon is active, not by isCollect. If neither icon is active,
    /// isCollect stays unchanged, but the event below is still sent with the current state.
    /// </summary>
    void OnClick_collectButton()
    {
        if (this.cancleCollectImage.gameObject.activeInHierarchy)
        {
            this.collectImage.gameObject.SetActive(true);
            this.cancleCollectImage.gameObject.SetActive(false);
            isCollect = true;
            GetComponentInParent<Mui_FamilySearch>().GetIndexData(index);
            Debug.Log("收藏了");
        }
        else if (this.collectImage.gameObject.activeInHierarchy)
        {
            this.cancleCollectImage.gameObject.SetActive(true);
            this.collectImage.gameObject.SetActive(false);
            isCollect = false;
            GetComponentInParent<Mui_FamilySearch>().GetIndexData(index);
            Debug.Log("取消收藏");
        }

        // The same payload goes both to the global SearchSampleHouse_Favor event and to the local
        // OnClickItemFavoButtonEvent.
        UIDataFamilySearchItem _item = new UIDataFamilySearchItem
        {
            type = this.type,
            isCollect = this.isCollect,
            house_id = this.house_id,
            index = this.index,
            imageURL = this.GetComponent<Image>().name
        };
        PelteVio.PelteVio.SendEvent(ConstEventName.SearchSampleHouse_Favor, _item);
        if (OnClickItemFavoButtonEvent !=null)
        {
            OnClickItemFavoButtonEvent(this, new UnityEventArgs<UIDataFamilySearchItem>(_item));
        }
        GetComponentInParent<Mui_FamilySearch>().OnFamilySearchItemCollectButtonClick(index);
    }

    public void OnEnable()
    {
        // Listening is tied to enabled state, so disabled cells ignore the event.
        PelteVio.PelteVio.RegisterEvent(ConstEventName.DisplayHouseTypeInfo_ViewUI_SearchSampleHouseById, OnReceiveClickEvent);
    }
    public void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.DisplayHouseTypeInfo_ViewUI_SearchSampleHouseById, OnReceiveClickEvent);
    }
    /// <summary>
    /// A payload of another type, or one with a null house_id, throws here. The exception is caught
    /// and logged instead of propagating.
    /// </summary>
    void OnReceiveClickEvent(object _obj)
    {
        try
        {
            UIDataFamilySearchItem data = (UIDataFamilySearchItem)_obj;
            if (data.type.Equals(this.type) && data.house_id.Equals(this.house_id))
            {
                OnClick_ItemButton();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
