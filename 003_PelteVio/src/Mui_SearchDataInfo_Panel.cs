/*
 * This panel shows one house's details and forwards its button clicks. Each click handler invokes
 * a public event or Action only when it is non-null, so the owner subscribes to react. Start wires
 * the search, family-type and style buttons, the drawing-house-type button, and the colour toggle
 * on each title button. LoadImage is a coroutine that downloads an image URL into an Image. The
 * last clicked title button is kept in a static field, so it is shared by every instance of this
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using Newtonsoft.Json;
using System;
using PelteVio;
using System.Collections.Generic;
using TorlaDex.Components;

public class Mui_SearchDataInfo_Panel : MonoBehaviour {
    public Button searchHouseButton;
    /// <summary>
    /// These three events are raised by the private handlers that Start attaches.
    /// </summary>
    public event Action OnClickedSearchHouseButtonEvent;
    public Button familyTypeNameButton;
    public event Action onClickedFamilyTypeNameButtonEvent;
    public Button styleNameButton;
    public event Action OnClickedStyleNameButtonEvent;
    //绑定数据
    public GameObject TitleButtons = null;
    //价格button
    public GameObject softdecoration_totalpricePanel = null;


    public Button buyButton = null;
    public Image imageBg = null;
    public Text styleTitle = null;
    public Text region = null;
    public Text aress = null;
    public Text bedRoom = null;
    public Text buildingArea = null;
    public Text insideSpace = null;
    public Text style = null;
    public Text descriptionOfDesign = null;
    public Button drawingHouseTypeButton = null;
    public Button DecorationButton = null;
    /// <summary>
    /// These are plain public Action fields that are invoked only when set. Of their four button
    /// methods, Start attaches only OnClick_DrawingHouseTypeButton.
    /// </summary>
    public Action OnClick_DrawingHouseTypeButtonEvent;
    public Action OnClick_DecorationButtonEvent;
    public Action OnClick_EnterDesignEvent;
    public Action OnClick_BuyGoodsEvent;
    //记录上一个被点击的按钮
    static GalbevelUIButton lastbutton = null;
    public void OnClick_DrawingHouseTypeButton()
    {
        Debug.Log("画户型按钮");
        if (OnClick_DrawingHouseTypeButtonEvent != null)
        {
            OnClick_DrawingHouseTypeButtonEvent();
        }
    }
    public void OnClick_DecorationButton()
    {
        Debug.Log("去装修按钮");
        if (OnClick_DecorationButtonEvent != null)
        {
            OnClick_DecorationButtonEvent();
        }
    }

    public void OnClick_EnterDesignButton()
    {
        Debug.Log("进入设计");
        if (OnClick_EnterDesignEvent != null)
        {
            OnClick_EnterDesignEvent();
        }
    }
    public void OnClick_BuyGoodsButton()
    {
        Debug.Log("点击购买按钮");
        if (OnClick_BuyGoodsEvent != null)
        {
            OnClick_BuyGoodsEvent();
        }
    }

    /// <summary>
    /// This must run through StartCoroutine. Yielding the WWW waits for the download. On success
    /// the sprite covers the whole texture with a centred pivot. It is set as both sprite and
    /// overrideSprite, because overrideSprite takes precedence when shown. On error the image is
    /// left unchanged.
    /// </summary>
    IEnumerator LoadImage(Image image, string image_URL)
    {

        WWW www = new WWW(image_URL);
        yield return www;
        if (www.error == null && www.isDone)
        {
            Texture2D texture = www.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            image.overrideSprite = sprite;
        }
    }

    void Start()
    {
        searchHouseButton.onClick.AddListener(OnClickedSearchHouse);
        familyTypeNameButton.onClick.AddListener(OnClickedfamilyTypeName);
        styleNameButton.onClick.AddListener(OnClickedStyleName);
        // Only children that carry a GalbevelUIButton get the title colour toggle. Any other child
        // is skipped.
        TitleButtons.transform.ForEachOnlyRootChildren((item) =>
        {
            GalbevelUIButton but = item.GetComponent<GalbevelUIButton>();
            if (but != null)
            {
                but.OnPointerClickEvent += but_OnPointerClickEvent;
            }

        });


        drawingHouseTypeButton.onClick.AddListener(OnClick_DrawingHouseTypeButton);
    }
    //点击标题按钮之后变色
    void but_OnPointerClickEvent(object sender, EventArgs e)
    {
        // There are three cases. If the same button is clicked again, its text flips between
        // nomalColor and OnClick_Color; a colour that is neither is left alone. If a different
        // button is clicked after an earlier one, the new button gets nomalColor and the previous
        // one gets OnClick_Color. On the first click ever, the text flips, and any colour other
        // than nomalColor becomes nomalColor. Example: click A, then B, then B again. A ends with
        // OnClick_Color, and B gets nomalColor and then OnClick_Color.
        GalbevelUIButton clickbutton = sender as GalbevelUIButton;
        Color nomalColor;
        bool tru = ColorUtility.TryParseHtmlString("#75B10C", out nomalColor);
        Color OnClick_Color;
        bool ture1 = ColorUtility.TryParseHtmlString("#808080", out OnClick_Color);
        if (lastbutton == clickbutton)
        {
            if (clickbutton.transform.FindChild("Text").GetComponent<Text>().color == nomalColor)
            {
                clickbutton.transform.FindChild("Text").GetComponent<Text>().color = OnClick_Color;
            }
            else if (clickbutton.transform.FindChild("Text").GetComponent<Text>().color == OnClick_Color)
            {
                clickbutton.transform.FindChild("Text").GetComponent<Text>().color = nomalColor;
            }
        }
        else if (lastbutton != null)
        {
            clickbutton.transform.FindChild("Text").GetComponent<Text>().color = nomalColor;
            lastbutton.transform.FindChild("Text").GetComponent<Text>().color = OnClick_Color;
        }
        else
        {

            if (clickbutton.transform.FindChild("Text").GetComponent<Text>().color == nomalColor)
            {
                clickbutton.transform.FindChild("Text").GetComponent<Text>().color = OnClick_Color;
            }
            else
                clickbutton.transform.FindChild("Text").GetComponent<Text>().color = nomalColor;
        }

        // This button is recorded so the next click can tell a repeat click from a switch to
        // another button.
        lastbutton = clickbutton;
    }





    /// <summary>
    /// These private forwarders exist so that outside code subscribes to the events instead of the
    /// Button objects.
    /// </summary>
    private void OnClickedSearchHouse()
    {
        if (OnClickedSearchHouseButtonEvent != null)
        {
            OnClickedSearchHouseButtonEvent();
        }
    }
    private void OnClickedfamilyTypeName()
    {
        if (onClickedFamilyTypeNameButtonEvent != null)
        {
            onClickedFamilyTypeNameButtonEvent();
        }
    }
    private void OnClickedStyleName()
    {
        if (OnClickedStyleNameButtonEvent != null)
        {
            OnClickedStyleNameButtonEvent();
        }
    }
}
