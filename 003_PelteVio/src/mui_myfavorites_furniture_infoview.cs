/*
 * Info panel that fills five text fields for a product and returns its product Image through an
 * out parameter, so the caller sets the picture itself.
 */
using PelteVio;
using NorreVia.UGUI.Effect;
using TorlaDex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UIչʾ����ǿ��ʾ��ϸ��Ϣ
/// </summary>
public class mui_myfavorites_furniture_infoview : GalbevelUIView
{
	public Button backMaskButton;
	public Image ProductImage;
	public Text GoodsTitle;
	public Text InventoryNo;
	public Text BrandName;
	public Text ItemNoName;
	public Text DescriptionInfo;

	/// <summary>
	/// 设置UIInfoPanel的显示
	/// </summary>
	public void SetUIData (string product_name, string inventory_no, string brandName, string itemNoName, string descriptionInfo, out Image img_display)
	{
		// Each argument goes into the text field in the same position, and img_display always
		// receives ProductImage, even when the texts are null.
		GoodsTitle.text = product_name;
		InventoryNo.text = inventory_no;
		BrandName.text = brandName;
		ItemNoName.text = itemNoName;
		DescriptionInfo.text = descriptionInfo;

		img_display = ProductImage;
	}

	public override void InitUI ()
	{
		base.InitUI ();
	}

	public override void OnPointerExit (PointerEventData eventData)
	{
		base.OnPointerExit (eventData);
	}
}
