/*
 * Forwards pointer down, up and click events from a guide overlay to the UI beneath it on another
 * canvas, so the guide can cover the screen and still let the user press the highlighted control.
 * Each of the three handlers logs and hands its event type to one shared forwarding method.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
namespace PelteVio.UserGuide
{
    public class UserGuidePassEvent : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
    {

        /// <summary>
        /// 处理EventSystem事件传递
        /// </summary>

        [SerializeField]
        public bool flag;

        /// <summary>
        /// Screen position that replaces the pointer position when flag is set, so any press on the
        /// overlay acts as a press at this point.
        /// </summary>
        public Vector2 vec;

        //实现对应接口的回调方法  
        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("UserGuide#### click " + this.gameObject);


            PassEventNextUserGuide(eventData, ExecuteEvents.pointerClickHandler);
        }


        public void OnPointerDown(PointerEventData eventData)
        {
            Debug.Log("UserGuide#### down " + this.gameObject);
            PassEventNextUserGuide(eventData, ExecuteEvents.pointerDownHandler);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Debug.Log("UserGuide#### up " + this.gameObject);
            PassEventNextUserGuide(eventData, ExecuteEvents.pointerUpHandler);
        }





        /// <summary>  
        /// 执行向下传递事件  
        /// </summary>  
        private void PassEventNextUserGuide<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
        {
            if (flag)
            {
                Debug.Log("点击的是有效点");
                // This changes the shared PointerEventData itself, so later readers of the same
                // event also see vec as the position.
                data.position = vec;
            }
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, raycastResults);
            for (int i = 0; i < raycastResults.Count; i++)
            {
                // Hits on the overlay itself or under its own canvas are skipped. Only the first
                // remaining hit, in the order RaycastAll reports them, receives the event, and
                // then the loop stops.
                if (this.gameObject != raycastResults[i].gameObject)
                {
                    if (raycastResults[i].gameObject.GetComponentInParent<Canvas>() != this.gameObject.GetComponentInParent<Canvas>())
                    {
                        ExecuteEvents.Execute(raycastResults[i].gameObject, data, function);
                        break;
                    }
                }
            }
        }

    }
}
