/*
 * Sets the hover or unhovered color on each Graphic in its list. The list accepts any Graphic, not
 * only Image, so it behaves the same as ChangeGraphicColor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeImageColor : ChangeColor
{
	[SerializeField]
	private List<Graphic>	m_ImageList		= null;

	public ChangeImageColor ()
	{
	}

	public override void MouseEnter ()
	{
		base.MouseEnter ();
		for (int i = 0, max = m_ImageList.Count; i < max; i++) {
			m_ImageList [i].color = m_OnHoverColor;
		}
	}

	public override void MouseExit ()
	{
		base.MouseExit ();
		for (int i = 0, max = m_ImageList.Count; i < max; i++) {
			m_ImageList [i].color = m_UnHoverColor;
		}
	}
}
