/*
 * Sets the hover or unhovered color on each Text in its list when MouseEnter or MouseExit is
 * called. The base calls run first but do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeTextColor : ChangeColor
{
	[SerializeField]
	private List<Text>		m_TextList		= null;

	public ChangeTextColor ()
	{
	}

	public override void MouseEnter ()
	{
		base.MouseEnter ();
		for (int i = 0, max = m_TextList.Count; i < max; i++) {
			m_TextList [i].color = m_OnHoverColor;
		}
	}

	public override void MouseExit ()
	{
		base.MouseExit ();
		for (int i = 0, max = m_TextList.Count; i < max; i++) {
			m_TextList [i].color = m_UnHoverColor;
		}
	}
}
