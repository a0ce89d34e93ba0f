/*
 * Keeps the tab and paging controls of the favorites view in step. The tab setters toggle each
 * tab's underline and label color, and the paging setters toggle interactable state and label
 * color. Callers select one tab and deselect the other themselves, since nothing here makes them
 * exclusive.
 */
using UnityEngine;
using TorlaDex;
using TorlaDex.Components;
using UnityEngine.UI;
using PelteVio;

public class mui_myfavorites_view : GalbevelUIView
{
	public Button btn_mysamplehouse;
	public Button btn_myfurniture;
	public Image line_mysamplehouse;
	public Image line_myfurniture;
	public Button btn_previous;
	public Button btn_next;
	public mui_myfavorites_furniture_gridview mui_furniture_gridview;
	public mui_myfavorites_samplehouse_gridview mui_samplehouse_gridview;

	/// <summary>
	/// 选中样板间或者家具时文字颜色
	/// </summary>
	Color m_pSelectedColor = new Color(117/255.0f, 177/255.0f, 12/255.0f, 1);
	/// <summary>
	/// Selected labels use m_pSelectedColor, which is RGB 117,177,12 written as 0-1 fractions;
	/// unselected labels are black.
	/// </summary>
	public void set_btn_mysamplehouse_selected(bool enable)
	{
		line_mysamplehouse.gameObject.SetActive (enable);
		// Colors the first Text found on the button or its descendants.
		btn_mysamplehouse.GetComponentInChildren<UnityEngine.UI.Text> ().color = enable ? m_pSelectedColor : Color.black;
	}
	public void set_btn_myfurniture_selected(bool enable)
	{
		line_myfurniture.gameObject.SetActive (enable);
		btn_myfurniture.GetComponentInChildren<UnityEngine.UI.Text> ().color = enable ? m_pSelectedColor : Color.black;
	}

	public void set_btn_previous_enable(bool enable)
	{
		// Enabled paging buttons get green text and disabled ones get black text.
		btn_previous.interactable = enable;
		btn_previous.GetComponentInChildren<UnityEngine.UI.Text> ().color = enable ? Color.green : Color.black;
	}
	public void set_btn_next_enable(bool enable)
	{
		btn_next.interactable = enable;
		btn_next.GetComponentInChildren<UnityEngine.UI.Text> ().color = enable ? Color.green : Color.black;
	}


}
