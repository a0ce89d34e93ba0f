/*
 * Forwards pointer clicks on a wall's UI element to the wall editor menu for the wall set in the
 * inspector. All other pointer and drag callbacks are empty, but implementing them lets the object
 * receive those events.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.Math;
using UnityEngine.EventSystems;
namespace PelteVio.DrawBlue
{
	public class MiaoDraw2DWallEvent : MonoBehaviour ,IPointerUpHandler ,IPointerDownHandler ,IPointerClickHandler,IBeginDragHandler,IEndDragHandler,IDragHandler,IPointerEnterHandler
	{
		[SerializeField]
		private GalbevelDraw2DWall m_pWall;
		#region IBeginDragHandler implementation
		public void OnBeginDrag (PointerEventData eventData)
		{
			
		}
		#endregion
		#region IDragHandler implementation
		public void OnDrag (PointerEventData eventData)
		{

		}
		#endregion
		#region IEndDragHandler implementation
		public void OnEndDrag (PointerEventData eventData)
		{

		}
		#endregion
		#region IPointerDownHandler implementation
		public void OnPointerDown (PointerEventData eventData)
		{

		}
		#endregion
		#region IPointerEnterHandler implementation
		public void OnPointerEnter (PointerEventData eventData)
		{

		}
		#endregion
		#region IPointerUpHandler implementation
		public void OnPointerUp (PointerEventData eventData)
		{
		
		}
		#endregion
		#region IPointerClickHandler implementation
		public void OnPointerClick (PointerEventData eventData)
		{
			// Only a click opens the menu, so m_pWall must be assigned in the inspector for this
			// call to get a wall.
			GalbevelDrawEditorExtension.ShowEditorMenu(m_pWall);
		}
		#endregion

	}
}
