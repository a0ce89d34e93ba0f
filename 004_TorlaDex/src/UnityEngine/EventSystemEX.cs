/*
 * Two extension methods report whether the mouse is over something hit by the event system's
 * raycasters. Each builds a pointer event at Input.mousePosition, raycasts through
 * EventSystem.current rather than the instance it is called on, and returns true at the first
 * result carrying the wanted component: any T for the first, CanvasRenderer for the second. An
 * active EventSystem must exist, and no results gives false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public static class EventSystemEX
    {
        /// <summary>
        /// 射线检测面板上的物体
        /// </summary>
        /// <typeparam name="T">组件</typeparam>
        /// <param name="es"></param>
        /// <returns></returns>
        public static bool IsPointerOverGameobject<T>(this UnityEngine.EventSystems.EventSystem es)
        {
            //实例化点击事件
            List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
            UnityEngine.EventSystems.PointerEventData eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            //将点击位置的屏幕坐标赋值给点击事件
            eventData.position = Input.mousePosition;
            // RaycastAll fills results from every active raycaster, nearest first; order doesn't
            // change the answer here since any match returns true.
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, results);
            foreach (var result in results)
            {
                //检测物体是否拥有指定组件
                T hitObj = result.gameObject.GetComponent<T>();
                if (hitObj != null)
                {
                    //如果射线碰撞到了继续执行代码
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 更可靠的射线检测UGUI物体
        /// </summary>
        /// <param name="es"></param>
        /// <returns></returns>
        public static bool IsPointerOverUGUI(this UnityEngine.EventSystems.EventSystem es)
        {
            //实例化点击事件
            List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
            UnityEngine.EventSystems.PointerEventData eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            //将点击位置的屏幕坐标赋值给点击事件
            eventData.position = Input.mousePosition;
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, results);
            foreach (var result in results)
            {
                //检测物体是否拥有指定组件
                CanvasRenderer uiObj = result.gameObject.GetComponent<CanvasRenderer>();
                if (uiObj != null)
                {
                    //如果射线碰撞到了继续执行代码
                    return true;
                }
            }
            return false;
        }
    }

}
