/*
 * Drives one recycled row of the house search list. SetData stores an item record, and
 * RefreshCellView copies that record into the public fields, starts loading the row's picture from
 * disk, and sets the outline and the collect-button icons. Pointer enter and exit show or hide the
 * collect button and the outline. The collect button switches between its two icons, flips
 * isCollect, and reports the new state through OnClickItemFavoButtonEvent and to the
 * SearchHouseTypeMessage in a parent. The click handlers read the public fields, so those fields
 * only match the data after RefreshCellView has run.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using MaterialUI;
using NorreVia.EventSystems;
using System.Collections;
using System.Collections.Generic;



//这是个需要挂载在ItemCell上的脚本

public class ScrollRectItem_CellView : EnhancedScrollerCellView, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    public Button collectButton;
    /// <summary>
    /// The collect toggle picks its direction from whichever of these two icons is active in the
    /// hierarchy. If neither is active, isCollect keeps its value, but the event and the parent
    /// call still fire.
    /// </summary>
    public VectorImage cancleCollectImage, collectImage;
    public int index;
    public bool isCollect;
    /// <summary>
    /// This is true only for the selected row; on pointer exit the outline stays on only while it
    /// is set. ScrollRectUpDownMove also writes it from outside.
    /// </summary>
    public bool isCanClicked;
    public int type;
    public string house_id;
    public Image image;

    /// <summary>
    /// RefreshCellView reads this record, so SetData has to run before RefreshCellView.
    /// </summary>
    private UIDataFamilySearchItemData _data;
    /// <summary>
    /// Holds the sprite from the last successful load, so that it and its texture can be destroyed
    /// when a newer load replaces them.
    /// </summary>
    private Sprite _loadedSprite;

    public event System.EventHandler<UnityEventArgs<UIDataFamilySearchItemData>> OnClickItemButtonEvent;
    public event System.EventHandler<UnityEventArgs<UIDataFamilySearchItemData>> OnClickItemFavoButtonEvent;
    public Text cellText;
    private void Start()
    {
        collectButton.onClick.AddListener(OnClick_CollectButton);
    }
    /// <summary>
    /// Awake runs before Start. It falls back to the Image on this object when none was assigned in
    /// the inspector.
    /// </summary>
    void Awake()
    {
        if (image == null)
        {
            image = transform.GetComponent<Image>();
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Example: if the cancel icon is showing, the collect icon is shown, isCollect becomes true
    /// and the parent gets the index; a second click reverses all of this.
    /// </summary>
    private void OnClick_CollectButton()
    {
        if (cancleCollectImage.gameObject.activeInHierarchy)
        {


            collectImage.gameObject.SetActive(true);
            cancleCollectImage.gameObject.SetActive(false);

            isCollect = true;

            GetComponentInParent<SearchHouseTypeMessage>().GetIndexData(index);
            Debug.Log("收藏了====");

        }
        else if (collectImage.gameObject.activeInHierarchy)
        {
            cancleCollectImage.gameObject.SetActive(true);
            collectImage.gameObject.SetActive(false);

            isCollect = false;
            GetComponentInParent<SearchHouseTypeMessage>().GetIndexData(index);
            Debug.Log("取消收藏----");
        }

        //点击物体触发的事件
        var itemData = new UIDataFamilySearchItemData
        {
            type = this.type,
            isCollect = this.isCollect,
            house_id = this.house_id,
            index = this.index,
            imageURL = GetComponent<Image>().name,
        };

        Debug.Log(itemData.isCollect);

        // Listeners receive the state after the toggle. Here imageURL carries the name of the
        // Image's game object, not the record's URL.
        if (OnClickItemFavoButtonEvent != null)
        {
            OnClickItemFavoButtonEvent(this, new UnityEventArgs<UIDataFamilySearchItemData>(itemData));
        }
        GetComponentInParent<SearchHouseTypeMessage>().OnFamilySearchItemClickedCollectButton(index);

    }

    /// <summary>
    /// Acts only while the Outline is enabled, that is, while the row is highlighted. The record is
    /// rebuilt from the public fields, not from _data.
    /// </summary>
    private void OnClick_ItemButton()
    {
        if (transform.GetComponent<Outline>().enabled)
        {
            if (OnClickItemButtonEvent != null)
            {
                var itemData = new UIDataFamilySearchItemData
                {
                    type = this.type,
                    isCollect = this.isCollect,
                    house_id = this.house_id,
                    index = this.index,
                    imageURL = GetComponent<Image>().name,
                };
                OnClickItemButtonEvent(this, new UnityEventArgs<UIDataFamilySearchItemData>(itemData));
            }
            GetComponentInParent<SearchHouseTypeMessage>().GetIndexData(index);
        }
        else
        {
            Debug.Log("transform.GetComponent<Outline>().enabled : " + transform.GetComponent<Outline>().enabled);
        }
    }


    /// <summary>
    /// On enter, the collect button and the outline are always shown, whatever the selection state.
    /// </summary>
    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (collectButton != null && !collectButton.gameObject.activeInHierarchy)
        {
            collectButton.gameObject.SetActive(true);
        }
        if (!transform.GetComponent<Outline>().enabled)
        {
            GetComponent<Outline>().enabled = true;
        }

        GetComponentInParent<SearchHouseTypeMessage>().OnFamilySearchItemMouseEnter(index);
    }

    /// <summary>
    /// Example: on leaving an unselected, uncollected row, the button is hidden and the outline is
    /// turned off. A collected row keeps its button, and a selected row keeps its outline.
    /// </summary>
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (collectButton != null && collectButton.gameObject.activeInHierarchy && isCollect==false)
        {
            collectButton.gameObject.SetActive(false);
            Debug.Log("关闭");
        }
        if (collectButton != null && isCollect == true)
        {
            collectButton.gameObject.SetActive(true);
            Debug.Log("打开");
        }
        if (transform.GetComponent<Outline>().enabled && isCanClicked)
        {
            transform.GetComponent<Outline>().enabled = true;
        }
        else if (transform.GetComponent<Outline>().enabled && isCanClicked == false)
        {
            transform.GetComponent<Outline>().enabled = false;
        }

        GetComponentInParent<SearchHouseTypeMessage>().OnFamilySearchItemMouseExit(index);

    }

    public void SetData(UIDataFamilySearchItemData data)
    {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView()
    {

        Debug.Log(_data.index+" , "+_data.imageURL+" , "+_data.isCanClicked+" , "+_data.isCollect);
        // Stops any earlier load on this Image before starting a new one, so a slow load for a
        // previous record cannot overwrite the picture of this recycled cell.
        image.StopAllCoroutines();
        image.StartCoroutine(LoadImage(image, _data.imageURL));

        // The outline follows the record's isCanClicked flag, so the selection highlight comes
        // back when the cell is recycled.
        if (_data.isCanClicked)
        {
            this.GetAddComponent<Outline>().enabled = true;
        }
        else
        {
            this.GetAddComponent<Outline>().enabled = false;
        }

        if (_data.isCollect)
        {
            Debug.Log("收藏了");
            collectButton.gameObject.SetActive(true);
            // The children are looked up by the names CollectImage and CancleCollect. If those
            // objects are renamed, FindChild returns null and this line throws.
            collectButton.transform.FindChild("CollectImage").gameObject.SetActive(true);
            collectButton.transform.FindChild("CancleCollect").gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("没有收藏");
            collectButton.gameObject.SetActive(false);
            collectButton.transform.FindChild("CollectImage").gameObject.SetActive(false);
            collectButton.transform.FindChild("CancleCollect").gameObject.SetActive(true);
        }


        cellText.text = _data.cellText;



        // The fields are copied last. The click handlers here and ScrollRectUpDownMove read these
        // fields, not _data.
        index = _data.index;
        isCollect = _data.isCollect;
        isCanClicked = _data.isCanClicked;
        house_id = _data.house_id;
        type = _data.type;
    }

    /// <summary>
    /// Builds a file URL from a fixed local folder, image_URL and ".jpg". An error is only logged.
    /// On success it makes a sprite that covers the whole texture with a centred pivot and assigns
    /// it to overrideSprite, which takes priority over the Image's sprite.
    /// </summary>
    private IEnumerator LoadImage(Image image, string image_URL)
    {
        var www = new WWW("file://D:\\" + "\\Sprite\\" + image_URL + ".jpg");//D:\\Sprite\\3-200.jpg
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }
        else if (www.isDone)
        {
            var texture = www.texture;

            var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            // Every load creates a new texture and sprite, so the previous pair is destroyed
            // before it is replaced.
            if (_loadedSprite != null)
            {
                Destroy(_loadedSprite.texture);
                Destroy(_loadedSprite);
            }
            _loadedSprite = sprite;
            image.overrideSprite = sprite;
        }
        // The WWW is disposed on both the error path and the success path.
        www.Dispose();
    }
}
