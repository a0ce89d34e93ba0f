/*
 * Size helpers for RectTransform, and conversions from a screen position to a point in the scene.
 * Each conversion casts a ray from a camera through the position and returns the x and y of the
 * first collider hit within 20 units. On a miss the RaycastHit keeps its default value and the
 * result is (0,0). The try blocks return the same (0,0) after logging an exception, such as a
 * missing camera. PassEventNext resends a pointer event to the object beneath the current one.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue
{
    public static class RectTransformExtension
    {
        /// <summary>
        /// sizeDelta grows by scale while localScale shrinks by it, so the visible size stays equal
        /// to size. Size (2,1) with scale 100 gives sizeDelta (200,100) under localScale 0.01. A
        /// scale of 0 gives an infinite localScale.
        /// </summary>
        public static Vector2 ExSetSize(this RectTransform rectTransform,Vector2 size,float scale)
        {
            rectTransform.sizeDelta = size * scale;
            rectTransform.localScale = new Vector3(1/scale, 1/scale, 1/scale);
            return size * scale;
        }
        /// <summary>
        /// Same as ExSetSize but leaves localScale unchanged, so the on-screen size grows with
        /// scale. Doors and windows size their rects in millimetres (1000 units a metre) under a
        /// local scale of 0.001: that is the default.
        /// </summary>
        public static Vector2 ExSetSizeL(this RectTransform rectTransform, Vector2 size, float scale = 1000f)
        {
            rectTransform.sizeDelta = size * scale;

            return size * scale;
        }
    }

    public static class PointerEventDataExtension
    {
        public static Vector2 ExSceenToCanvas(this PointerEventData eventData,Canvas canvas,Camera camera)
        {
            // The ray starts from the camera that received the event.
            Ray ray = eventData.enterEventCamera.ScreenPointToRay(eventData.position);
            RaycastHit point;
            Physics.Raycast(ray, out point, 20);
            return (Vector2)point.point;
        }

        public static Vector2 ExSceenToCanvas(this PointerEventData eventData)
        {
            try
            {
                // Uses the camera held by GalbevelDraw2DCameraManage.instance, so that instance
                // must exist before any drag handling.
                Ray ray = GalbevelDraw2DCameraManage.instance.camera0.ScreenPointToRay(eventData.position);

                RaycastHit point;
                Physics.Raycast(ray, out point, 20);
                return (Vector2)point.point;
            }
            catch(Exception e)
            {
                Debug.LogError("exception: "+e);
                return Vector2.zero;
            }
         
        }

        public static Vector2 ExSceenToCanvas(this PointerEventData eventData, Camera camera)
        {
            try
            {
                Ray ray = camera.ScreenPointToRay(eventData.position);
                RaycastHit point;
                Physics.Raycast(ray, out point, 20);
                return (Vector2)point.point;
            }
            catch (Exception e)
            {
                Debug.LogError("exception: " + e);

                return Vector2.zero;
            }
        
        }

        public static Vector2 SceenToCanvas(this Vector3 screenPos)
        {
            try
            {
                Ray ray = GalbevelDraw2DCameraManage.instance.camera0.ScreenPointToRay(screenPos);

                RaycastHit point;
                Physics.Raycast(ray, out point, 20);
                return (Vector2)point.point;
            }
            catch (Exception e)
            {
                Debug.LogError("exception: "+e);
                return Vector2.zero;
            }
            
        }

        /// <summary>
        /// Returns coordinates centred on the canvas. The hit is shifted by the x-y offset between
        /// the canvas and its camera, turned into viewport coordinates from 0 to 1, and scaled by
        /// the canvas size. Example: viewport x 0.75 on an 800-wide canvas gives 0.75·800 - 400 =
        /// 200.
        /// </summary>
        public static Vector2 SceenToCanvas1(Vector3 screenPos, Canvas canvas)
        {
            Ray ray = canvas.worldCamera.ScreenPointToRay(screenPos);
            RaycastHit point;
            Physics.Raycast(ray, out point, 20);

            Vector3 pos = canvas.transform.position - canvas.worldCamera.transform.position;
            pos.z = 0;

            Vector3 screenPos2 = canvas.worldCamera.WorldToViewportPoint(point.point - pos);

            RectTransform corvaRectTransform = canvas.GetComponent<RectTransform>();

            return new Vector2(screenPos2.x * corvaRectTransform.sizeDelta.x - corvaRectTransform.sizeDelta.x * 0.5f, screenPos2.y * corvaRectTransform.sizeDelta.y - corvaRectTransform.sizeDelta.y * 0.5f);
        }

        /// <summary>
        /// 穿透物体获取下一个物体
        /// </summary>
        public static void PassEventNext<T>(this PointerEventData data, UnityEngine.EventSystems.ExecuteEvents.EventFunction<T> function)
where T : UnityEngine.EventSystems.IEventSystemHandler
        {
            // EventSystem.RaycastAll sorts its results, so the event goes to the first object in
            // that order other than the current target, then stops. If no other object is hit,
            // nothing is sent.
            var results = new System.Collections.Generic.List<RaycastResult>();
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(data, results);
            var current = data.pointerCurrentRaycast.gameObject;
            for (int i = 0; i < results.Count; i++)
            {
                if (current != results[i].gameObject)
                {
                    UnityEngine.EventSystems.ExecuteEvents.Execute(results[i].gameObject, data, function);
                    break;
                }
            }
        }

    }
}
