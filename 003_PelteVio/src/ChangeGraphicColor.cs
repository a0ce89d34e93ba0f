/*
 * Applies the inherited hover and unhovered colors to a list of UI Graphics, so Text, Image or any
 * other Graphic can share one tint. The list must be assigned because both methods read its Count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeGraphicColor : ChangeColor
{
	[SerializeField]
	private List<Graphic>	m_ImageList		= null;

	public ChangeGraphicColor ()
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
