/*
 * Drives a Unity info panel for house search results: it holds text fields and an image for one
 * listing, and turns button clicks into parameterless delegate or event calls that outside code
 * subscribes to. Start wires the search, family-type, style and drawing buttons, and hooks each
 * GalbevelUIButton child of TitleButtons to a shared handler. That handler colours tab labels as
 * pressed or unpressed, and remembers the last clicked tab in static state. LoadImage is a
 * coroutine that downloads an image into a given Image.
 */
using TorlaDex.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class FamilySearchDataInfoPanel : MonoBehaviour
{
	public Button searchHouseButton;
	//点击家庭组名称按钮
	public Button familyTypeNameButton;
	//点击风格名称按钮
	public Button styleNameButton;

	public event Action OnClickedSearchHouseButtonEvent;
	//家庭类型按钮点击事件
	public event Action onClickedFamilyTypeNameButtonEvent;
	//风格按钮点击事件
	public event Action OnClickedStyleNameButtonEvent;

	public GameObject TitleButtons;

	public GameObject softdecoration_totalpricePanel;
	//购买
	public Button buyButton;

	//所有家庭组查询类型
	public Image imageBg;
	public Text styleTitle;
	public Text region;
	public Text aress;
	public Text bedRoom;
	public Text buildingArea;
	public Text insideSpace;
	public Text style;
	public Text descriptionOfDesign;

	//画户型按钮
	public Button drawingHouseTypeButton;


	//点击画户型按钮事件
	public Action OnClick_DrawingHouseTypeButtonEvent;
	/// <summary>
	/// Start binds drawingHouseTypeButton to this method, and the method invokes its delegate only
	/// when one is assigned.
	/// </summary>
	public void OnClick_DrawingHouseTypeButton()
	{
		Debug.Log("画户型按钮");
		if (OnClick_DrawingHouseTypeButtonEvent != null)
		{
			OnClick_DrawingHouseTypeButtonEvent();
		}
	}

	public Button DecorationButton;
	//点击去装修按钮事件
	public Action OnClick_DecorationButtonEvent;
	public void OnClick_DecorationButton()
	{
		Debug.Log("去装修按钮");
		if (OnClick_DecorationButtonEvent != null)
		{
			OnClick_DecorationButtonEvent();
		}
	}

	//进入设计按钮事件
	public Action OnClick_EnterDesignEvent;
	public void OnClick_EnterDesignButton()
	{
		Debug.Log("进入设计");
		if (OnClick_EnterDesignEvent != null)
		{
			OnClick_EnterDesignEvent();
		}
	}

	//购买按钮的点击事件
	public Action OnClick_BuyGoodsEvent;
	public void OnClick_BuyGoodsButton()
	{
		Debug.Log("点击购买按钮");
		if (OnClick_BuyGoodsEvent != null)
		{
			OnClick_BuyGoodsEvent();
		}
	}
	#region 加载口捷箱户型展示图
	/// <summary>
	/// Must be run with StartCoroutine. On a download error the image keeps its current sprite. The
	/// new sprite covers the whole texture with a centred pivot, and it is also set as
	/// overrideSprite so it replaces any override already on the image.
	/// </summary>
	IEnumerator LoadImage(Image image, string image_URL)
	{
		WWW www = new WWW(image_URL);//找到图片的路径
		yield return www;
		if (www.error == null && www.isDone)
		{
			Texture2D texture2d = www.texture;
			Sprite sprite = Sprite.Create(texture2d, new Rect(0, 0,
					texture2d.width, //准备更换的图片的宽度  
					 texture2d.height), //准备更换的图片的高度  
					 new Vector2(0.5f, 0.5f));
			image.sprite = sprite;
			image.overrideSprite = sprite;
		}
	}
	#endregion

	/// <summary>
	/// Static, so the last clicked tab is shared by every instance of this panel and persists
	/// between them.
	/// </summary>
	static GalbevelUIButton lastbutton = null;

	void Start()
	{
		searchHouseButton.onClick.AddListener(OnClickedSearchHouse);
		familyTypeNameButton.onClick.AddListener(OnClickedfamilyTypeName);
		styleNameButton.onClick.AddListener(OnClickedStyleName);
		// Only direct children with a GalbevelUIButton become tabs. Other children are skipped.
		TitleButtons.transform.ForEachOnlyRootChildren(item =>
		 {

			// 获取组件 GalbevelUIButton
			GalbevelUIButton but = item.GetComponent<GalbevelUIButton>();
			 if (but != null)
			 {
				 but.OnPointerClickEvent += but_OnPointerClickEvent;
			 }
		});
		drawingHouseTypeButton.onClick.AddListener(OnClick_DrawingHouseTypeButton);
	}


	/// <summary>
	/// Each tab needs a child named "Text" with a Text component. For example, clicking A and then
	/// B sets A to unpressed and B to pressed, and clicking B again switches it back to unpressed.
	/// </summary>
	private void but_OnPointerClickEvent(object sender, EventArgs e)
	{
		GalbevelUIButton but = (sender as GalbevelUIButton);
		Color newCol;
		bool Valid = ColorUtility.TryParseHtmlString("#75b10c", out newCol);
		Color newCol08;
		bool Valid08 = ColorUtility.TryParseHtmlString("#808080", out newCol08);
		//newCol和newCol08分别是两个按钮被按下的颜色---和没被按下的颜色

		//判断是不是同一个按钮
		if (lastbutton == but)
		{
			// The colour check uses exact equality, so a label that has neither colour is left
			// unchanged when the same tab is clicked again.
			if (but.transform.FindChild("Text").GetComponent<Text>().color == newCol)
			{
				but.transform.FindChild("Text").GetComponent<Text>().color = newCol08;
			}
			else if (but.transform.FindChild("Text").GetComponent<Text>().color == newCol08)
			{
				but.transform.FindChild("Text").GetComponent<Text>().color = newCol;
			}
		}
		else if (lastbutton != null)
		{

			//如果点击的不是同一个按钮，变换他俩是不同颜色的
			but.transform.FindChild("Text").GetComponent<Text>().color = newCol;
			lastbutton.transform.FindChild("Text").GetComponent<Text>().color = newCol08;
		}
		else
		{
			// On the first click of any tab, a label with any colour other than pressed becomes
			// pressed.
			if (but.transform.FindChild("Text").GetComponent<Text>().color == newCol)
			{
				but.transform.FindChild("Text").GetComponent<Text>().color = newCol08;
			}
			else
			{
				but.transform.FindChild("Text").GetComponent<Text>().color = newCol;
			}
		}
		// The tab is remembered even after it is toggled off, so the next click on it toggles it
		// back on.
		lastbutton = but;
	}

	void OnClickedSearchHouse()
	{
		if (this.OnClickedSearchHouseButtonEvent != null)
		{
			OnClickedSearchHouseButtonEvent();
		}
	}
	//家庭类型按钮的点击事件
	void OnClickedfamilyTypeName()
	{
		if (this.onClickedFamilyTypeNameButtonEvent != null)
		{
			onClickedFamilyTypeNameButtonEvent();
		}
	}
	//风格按钮的点击事件
	void OnClickedStyleName()
	{
		if (this.OnClickedStyleNameButtonEvent != null)
		{
			OnClickedStyleNameButtonEvent();
		}
	}
}
