/*
 * Opens the editor menu for the room that this label belongs to when the label is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue.Room.Info
{
    public class MiaoDraw2DRoomInfoEvent : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private MiaoDraw2DRoomInfo m_pRoomInfo;

        public void OnPointerClick( PointerEventData eventData )
        {
            GalbevelDrawEditorExtension.ShowEditorMenu( m_pRoomInfo.GetRoom() );
        }
    }
}
