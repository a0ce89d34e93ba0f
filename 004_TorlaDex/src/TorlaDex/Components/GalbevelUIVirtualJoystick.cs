/*
 * Declares a joystick view that can be built from a themed prefab and is registered with the event
 * system as an IMoveHandler for axis move events.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUIVirtualJoystick")]
    public class GalbevelUIVirtualJoystick : GalbevelUIView , IMoveHandler
    {
        public static GalbevelUIVirtualJoystick CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIVirtualJoystick>(parent, them);
        }
        #region interface
        public void OnMove(AxisEventData eventData)
        {
        }


        #endregion
    }
}
