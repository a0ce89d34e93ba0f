/*
 * Forwards click events from this plane to whatever lies beneath it by handing each click to
 * PassEventNext with the click handler type. This keeps the layer from swallowing clicks, and
 * Awake publishes the component through the static s_instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DPlane_EventThrough : MonoBehaviour,IPointerClickHandler
    {
        public static MiaoDraw2DPlane_EventThrough s_instance;
        public static MiaoDraw2DPlane_EventThrough instance
        {
            get
            {
                if (s_instance)
                {
                    return s_instance;
                }
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        // Use this for initialization
        void Awake()
        {
            s_instance = this;
        }
        /// <summary>
        /// 将点击事件传递下去
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Only clicks are forwarded; press, release and drag events are not handled here.
            eventData.PassEventNext(ExecuteEvents.pointerClickHandler);
        }

    }
}
