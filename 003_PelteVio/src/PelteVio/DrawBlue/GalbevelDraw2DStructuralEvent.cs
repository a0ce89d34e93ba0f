/*
 * Forwards pointer events on a UI element to a GalbevelDraw2DStructural item so it can be picked,
 * dragged and opened in an editor menu. Pointer down makes the item the current structural and
 * records the offset between the item and the pointer in canvas space. If the add mode is draping,
 * pointer down also switches it to editor and sends a delayed state-change event. Begin, move and
 * end of a drag keep the item at pointer plus offset, and the drag end saves a history snapshot.
 * Clicks open the editor menu only while the click flag is on and the sum mode is editor;
 * "ChangeEditorMode" events set that flag.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DStructuralEvent : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler,IPointerEnterHandler
    {
        [SerializeField]
        private GalbevelDraw2DStructural  m_pStructural;

        /// <summary>
        /// Item position minus pointer position, taken on pointer down so a drag does not snap the
        /// item onto the pointer. For example, an item at (100,50) pressed at (90,40) gives
        /// (10,10), so a pointer at (200,200) places the item at (210,210).
        /// </summary>
        private Vector2 m_vOffest;

        /// <summary>
        /// Click gate set by OnEditorModeChange. It starts true, so clicks work before any mode
        /// event arrives.
        /// </summary>
        private bool m_bEnableClickEvent = true ;

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            GalbevelDraw2DStructural.current = m_pStructural;
            
            // The offset must be taken here, before any drag callback, because each drag callback
            // adds it to the pointer position.
            m_vOffest = m_pStructural.GetPostion() - eventData.ExSceenToCanvas();
            if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.draping)
            {

                GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.editor;
                PelteVio.Instance.SendEventDelay(ConstEventName.ChangeStateToEditor, 0.1f, null);
             
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Debug.Log("OnBeginDrag , name: " + gameObject.name);
            // The item is re-parented under the structural plane when a drag starts.
            m_pStructural.transform.SetParent(GalbevelDraw2DStructuralPlane.instance.transform);
            m_pStructural.SetPostion(eventData.ExSceenToCanvas()+m_vOffest);
            GalbevelDrawEditorExtension.HideEditorMenu();
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_pStructural.SetPostion( eventData.ExSceenToCanvas() + m_vOffest);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Debug.Log("structural event OnEndDrag");
            m_pStructural.SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
            HistoryManager.Instance.SaveCurrent();
        }



        public void OnPointerUp(PointerEventData eventData)
        {
            
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if(!m_bEnableClickEvent)
            {
                return;
            }
            if( GalbevelDraw2DManage.modeSum.Equals( ModeSum.editor ) )
            {
                GalbevelDrawEditorExtension.ShowEditorMenu( m_pStructural );
            }
        }

        // Use this for initialization
        void Start()
        {
            PelteVio.RegisterEvent("ChangeEditorMode", OnEditorModeChange);
            
        }

        public void OnEditorModeChange(object _obj)
        {   
            // The payload is expected to be an object[] holding the old and new mode as integers.
            // An array of any other length is ignored.
            object[] n = (object[])_obj;
            if (n.Length != 2)
                return;
            ModeSum old = (ModeSum)((int)n[0]);
            ModeSum now = (ModeSum)((int)n[1]);
            // Clicks are enabled only when the new mode is editor; every other mode turns them
            // off.
            ChangeToEditorMode(now.Equals(ModeSum.editor));
            
        }

        public void ChangeToEditorMode(bool _is)
        {   
            m_bEnableClickEvent = _is;
        }
    } 
}
