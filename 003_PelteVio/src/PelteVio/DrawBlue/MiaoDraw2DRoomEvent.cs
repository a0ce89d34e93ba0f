/*
 * Opens the editor menu for the linked room when its floor is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DRoomEvent : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        public MiaoDraw2DRoom m_pRoom;

        public void OnPointerClick( PointerEventData eventData )
        {
            Debug.Log( "click floor  " + gameObject.name );
            MiaoDraw2DRoomData floor = m_pRoom.GetRoomData();
            // A room with no data or no floor is only logged; the menu is still opened below.
            if ( floor == null || floor.m_pFloor == null )
            {
                Debug.LogError( "error: no find floor" );
            }

            if ( m_pRoom != null )
            {
                GalbevelDrawEditorExtension.ShowEditorMenu( m_pRoom );
            }
        }
    }
}
