/*
 * Plays a panel's DOTween animation backwards when a hand pointer enters and forwards when it
 * leaves, but only while the trigger is switched on; the property that switches it also shows or
 * hides the trigger image.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class LeftPanelTrigger : MonoBehaviour 
{
	[SerializeField]
	private DOTweenAnimation mDoTweenAnimation;
	private bool m_bIsTrggerWork = false;
	[SerializeField]
	private Image m_pImage;
	public  bool mIsTriggerWork
	{
		get
		{ 
			return m_bIsTrggerWork; 
		}
		set
		{ 
			m_bIsTrggerWork = value; 
			if(m_bIsTrggerWork)
			{
				m_pImage.gameObject.SetActive (true);
			}
			else
			{
				m_pImage.gameObject.SetActive (false);
			}
		}
	}
	public void Start()
	{
		m_pImage.gameObject.SetActive (false);
	}
	public void OnHandEnterHandler()
	{
		if(mIsTriggerWork)
		{
			mDoTweenAnimation.DOPlayBackwards ();
		}
	}
	public void OnHandExitHandler()
	{
		// On exit the tween plays forward only when the mouse is outside the image, so leaving
		// onto the image itself does not play it.
		if(mIsTriggerWork && !CheckMousePositionInImage())
		{
			mDoTweenAnimation.DOPlayForward ();
		}
	}

	Vector3[] corners = new Vector3[4];
	private bool CheckMousePositionInImage()
	{
		m_pImage.rectTransform.GetWorldCorners(corners);
		// Corners 0 and 2 are the bottom-left and top-right, so the rectangle spans the image's
		// world bounds.
		bool contains = new Rect(corners[0], corners[2] - corners[0]).Contains(Input.mousePosition);
		return contains;
	}
}
