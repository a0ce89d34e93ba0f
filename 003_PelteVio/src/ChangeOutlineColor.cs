/*
 * Tints Outline effects rather than graphics. On hover each listed Outline's effectColor gets the
 * hover color, and on exit the unhovered color, while the outlined Graphic's own color stays as it
 * is.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeOutlineColor : ChangeColor
{
	[SerializeField]
	private List<Outline>	m_OutlineColor	= null;

	public ChangeOutlineColor ()
	{
	}

	public override void MouseEnter ()
	{
		base.MouseEnter ();
		for (int i = 0, max = m_OutlineColor.Count; i < max; i++) {
			m_OutlineColor [i].effectColor = m_OnHoverColor;
		}
	}

	public override void MouseExit ()
	{
		base.MouseExit ();
		for (int i = 0, max = m_OutlineColor.Count; i < max; i++) {
			m_OutlineColor [i].effectColor = m_UnHoverColor;
		}
	}
}
