/*
 * Turns scroll-wheel input over this UI element into height changes on an assigned bl_MiniMap,
 * kept strictly between the map's own minHeight and maxHeight.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Update_mivivia.Modules.MiaoMinMap
{
    namespace Scripts
    {


        public class MouseWheelScale : MonoBehaviour, IScrollHandler
        {
            public bl_MiniMap minmap;

            public void OnScroll(PointerEventData eventData)
            {
                print("dt=" + eventData.scrollDelta);
                if (minmap != null)
                {
                    // Scrolling up gives a positive delta, so it lowers the height; e.g. height 10
                    // with delta y 1 becomes 9.
                    float dt = -eventData.scrollDelta.y;
                    // A step that would reach or pass either bound is dropped whole, not clamped.
                    if (minmap.DefaultHeight + dt < minmap.maxHeight && minmap.DefaultHeight + dt > minmap.minHeight)
                    {
                        minmap.DefaultHeight += dt;
                    }
                }
            }

            // Use this for initialization
            void Start()
            {

            }

            // Update is called once per frame
            void Update()
            {

            }
        }
    }


}
