/*
 * A clickable sample-house list item that shows a tooltip on hover, swaps favorite icons and
 * reports clicks through three C# events. Awake hooks the favorite button and the Button on this
 * object to raise the favorite and current-view events. The download event fires only when
 * something calls OnDownloadButtonClicked. Owners subscribe to the events and fill the item
 * through Init and the SetUIData methods. ResetUIData and the _Clear methods return the item to a
 * blank state and drop its subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;//为了5.7升级
using System;

public class Miao_SampleHouseScoreItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Button favoriteButton;
    public GameObject icon_favoriteed;
    public GameObject icon_nofavoriteed;

    public GameObject downloader_old;
    public Button     downloader_now;


    public GameObject panel_tooltip;
    public Text text_tooltip;

    //消息事件
    public event EventHandler OnFavoriteButtonClickedEvent;
    public event EventHandler OnDownloadButtonClickedEvent;
    public event EventHandler OnCurrentViewClickedEvent;


    private int index;
    public int Index { get { return index; } }

    public Image image;



    public void Init(int index)
    {
        Debug.Log("#### Init=" + index);
        // Needs a direct child named exactly "Text" with a Text component, which shows the index
        // as text, so 3 becomes "3".
        transform.Find("Text").GetComponent<Text>().text = "" + index;
        this.index = index;
    }

    /// <summary>
    /// Restores the blank look: no tooltip text, not favorited, white tint and no sprite.
    /// </summary>
    public void ResetUIData()
    {
        text_tooltip.text = null;
        SetUIData_favorite(false);
        image.color = Color.white;
        image.sprite = null;
    }


    //tooltip  favorite
    public void SetUIData(string tooltip, bool favorite = false)
    {
        text_tooltip.text = tooltip;
        SetUIData_favorite(favorite);
    }
    public void SetUIData_favorite(bool favorite)
    {
        // The two icons are always set opposite each other, so exactly one of them shows.
        icon_favoriteed.SetActive(favorite);
        icon_nofavoriteed.SetActive(!favorite);
    }
    public void SetUIData_tooltip(string tooltip)
    {
        text_tooltip.text = tooltip;
    }

    //消息事件
    public void OnFavoriteButtonClicked()
    {
        if (OnFavoriteButtonClickedEvent != null)
            OnFavoriteButtonClickedEvent(this, EventArgs.Empty);
    }

    /// <summary>
    /// Assigning null inside the class removes every subscriber at once, so handlers added earlier
    /// stop firing.
    /// </summary>
    public void OnFavoriteButtonClickedEvent_Clear()
    {
        OnFavoriteButtonClickedEvent = null;
    }

    public void OnDownloadButtonClicked()
    {
        if (OnDownloadButtonClickedEvent != null)
            OnDownloadButtonClickedEvent(this, EventArgs.Empty);
    }
    public void OnDownloadButtonClickedEvent_Clear()
    {
        OnDownloadButtonClickedEvent = null;
    }
    public void OnCurrentViewClicked()
    {
        if (OnCurrentViewClickedEvent != null)
            OnCurrentViewClickedEvent(this, EventArgs.Empty);
    }
    public void OnCurrentViewClickedEvent_Clear()
    {
        OnCurrentViewClickedEvent = null;
    }



    // Use this for initialization
    void Start()
    {
        // Hiding the tooltip at Start means it appears only between a pointer enter and the next
        // pointer exit.
        if (panel_tooltip)
            panel_tooltip.SetActive(false);
    }

    void Awake()
    {
        if (image == null)
            image = this.GetComponent<Image>();
        if (favoriteButton != null)
        {
            favoriteButton.onClick.AddListener(() =>
            {
                Debug.Log("favoriteButton");
                OnFavoriteButtonClicked();
            });
        }

        // This object must carry a Button, because GetComponent<Button>() is used without a null
        // check.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("click    me   simplehouse");
            OnCurrentViewClicked();
        });
    }

    #region IPointEnterHandler & IPointExitHandler
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (panel_tooltip)
            panel_tooltip.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (panel_tooltip)
            panel_tooltip.SetActive(false);
    }
    #endregion IPointEnterHandler & IPointExitHandler
}
