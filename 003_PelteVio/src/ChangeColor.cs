/*
 * Base for hover tinting: it stores both colors, and subclasses override the empty MouseEnter and
 * MouseExit to apply them.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
	[SerializeField]
	protected Color		m_OnHoverColor;
	[SerializeField]
	protected Color		m_UnHoverColor;

	public ChangeColor ()
	{
	}

	public virtual void MouseEnter ()
	{
	}

	public virtual void MouseExit ()
	{
	}
}
