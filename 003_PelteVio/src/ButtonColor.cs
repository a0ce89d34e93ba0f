/*
 * Hover tinting for a button made of several Text and Image pieces. MouseEnter paints every listed
 * Text and Image with its hover color, and MouseExit paints them with the unhovered color. All
 * four colors and both lists come from the Inspector, and both lists must be assigned because each
 * method reads their Count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonColor : MonoBehaviour
{
	[SerializeField]
	private List<Text>		m_TextList				= null;
	[SerializeField]
	private List<Image>		m_ImageList				= null;
	[SerializeField]
	private Color			m_TextOnHoverColor;
	[SerializeField]
	private Color			m_TextUnHoverColor;
	[SerializeField]
	private Color			m_ImageOnHoverColor;
	[SerializeField]
	private Color			m_ImageUnHoverColor;

	public ButtonColor ()
	{
	}

	// 鼠标进入，设置为高亮颜色
	public void MouseEnter ()
	{
		int text_count = m_TextList.Count;
		for (int i = 0; i < text_count; i++) {
			m_TextList [i].color = m_TextOnHoverColor;
		}
		int image_count = m_ImageList.Count;
		for (int i = 0; i < image_count; i++) {
			m_ImageList [i].color = m_ImageOnHoverColor;
		}
	}

	// 鼠标离开，恢复颜色
	public void MouseExit ()
	{
		// Mirrors MouseEnter with the unhover colors. No earlier color is recorded, so these
		// Inspector values are what the pieces end up with.
		int text_count = m_TextList.Count;
		for (int i = 0; i < text_count; i++) {
			m_TextList [i].color = m_TextUnHoverColor;
		}
		int image_count = m_ImageList.Count;
		for (int i = 0; i < image_count; i++) {
			m_ImageList [i].color = m_ImageUnHoverColor;
		}
	}
}
