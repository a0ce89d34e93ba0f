/*
 * Drives the visuals of one design-list entry: its picture, name, tags, operations panel,
 * open/close button icon and download progress. initUI returns everything to an empty state.
 * SetHouseType or SetSampleHouseType then fills it and picks which operations appear. The open
 * button toggles the operations panel, and TrackingDownloadState hands the progress child to
 * SceneLoadProgress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MelviVex._jsonData;
using ElraNix;
using MaterialUI;

public class MyDesignPrefabView : MonoBehaviour {


    public Image houseImage;
    public Button openPanelButton;
    [SerializeField]
    private Sprite openSprite;
    public Sprite closeSprite;
    public SampleHousePanelManager operationPanel;
    [SerializeField]
    private List<TagChanger> tagChangerList;
    [SerializeField]
    private GameObject downloadProgress;

    [SerializeField]
    public Button onHoverButton;
    [SerializeField]
    private Text nameText;

    private bool isalive;
    // Use this for initialization
    void Start ()
    {
        openPanelButton.onClick.AddListener(OnClick_OpenButton);
        // Takes the button's current sprite at Start, replacing the serialized value, so initUI
        // and ChangeOpenButtonSpriteToOpen restore that icon.
        openSprite = openPanelButton.GetComponent<Image>().sprite;
        initUI();
    }

    public void OnDisable()
    {
        onHoverButton.gameObject.SetActive(false);
        downloadProgress.SetActive(false);
    }

    /// <summary>
    /// Can run before Start, since MyDesignPrefabControl calls it on assignment. In that case
    /// openSprite is still the serialized value.
    /// </summary>
    public void initUI()
    {
        houseImage.color = Color.white;
        onHoverButton.gameObject.SetActive(false);
        operationPanel.gameObject.SetActive(false);
        openPanelButton.GetComponent<Image>().sprite = openSprite;
        downloadProgress.SetActive(false);
        houseImage.sprite = null;
        nameText.text = null;
    }

    public void SetHouseType(JsonHouseType _housejson)
    {
        // The arguments are, in order, delete, copy house, copy sample house and view info. House
        // entries hide only the copy-sample-house button.
        operationPanel.InitDisplay(true, true, false, true);
        if (tagChangerList != null)
        {
            int count = tagChangerList.Count;
            for (int i = 0; i < count; i++)
            {
                tagChangerList[i].SetToPaint();
            }
        }
        ImageLoader imgloader = houseImage.GetAddComponent<ImageLoader>();
        // Without a cover the picture stays cleared by initUI; the name is still set.
        if (ReferenceEquals(_housejson.picture_front_cover, null))
        {
            Debug.LogError("丢失了封面数据");
        }
        else
        {
            imgloader.loadImage(_housejson.picture_front_cover);
        }
        // Removes every space, so "A B" becomes "AB". A null name throws here.
        nameText.text = _housejson.name.Replace(" ", string.Empty);
        downloadProgress.SetActive(false);
    }

    public void SetSampleHouseType(JsonSampleHouse _samplehousejson)
    {
        // Sample entries show all four operations.
        operationPanel.InitDisplay(true, true, true, true);
        if (tagChangerList != null)
        {
            int count = tagChangerList.Count;
            for (int i = 0; i < count; i++)
            {
                tagChangerList[i].SetToDesign();
            }
        }
        ImageLoader imgloader = houseImage.GetAddComponent<ImageLoader>();
        imgloader.loadImage(_samplehousejson.img_house);
        nameText.text = _samplehousejson.name;
        downloadProgress.SetActive(false);
    }

    private void OnClick_OpenButton()
    {
        // Reads the panel's state before flipping it. An open panel gets the open icon and a
        // closed one gets the close icon. A null sprite leaves the icon as it is.
        isalive = operationPanel.gameObject.activeSelf;
        if (isalive && openSprite != null)
        {
            openPanelButton.GetComponent<Image>().sprite = openSprite;
        }
        if (!isalive && closeSprite != null)
        {
            openPanelButton.GetComponent<Image>().sprite = closeSprite;
        }
        operationPanel.gameObject.SetActive(!isalive);      
    }

    public void ChangeOpenButtonSpriteToOpen()
    {
        openPanelButton.GetComponent<Image>().sprite = openSprite;
    }

    /// <summary>
    /// Shows the progress child and starts its tracking coroutine, which hides that child when
    /// loading stops.
    /// </summary>
    public void TrackingDownloadState(string _abs_url)
    {
        downloadProgress.SetActive(true);
        SceneLoadProgress slp = downloadProgress.GetComponent<SceneLoadProgress>();
        slp.TrackLoadProgress(_abs_url);
    }
}
