/*
 * Defines a window view whose GameObject must carry a Canvas and a CanvasGroup, which Unity adds
 * alongside the component. Each constructed instance is recorded in a static list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUIWindow")]
    //作为窗口组件，想必自带Canvas与CanvasGroup
    [RequireComponent(typeof(Canvas), typeof(CanvasGroup))]
    public class GalbevelUIWindow : GalbevelUIView
    {
        public GalbevelUIWindow()
        {
            instantiates.Add(this);
        }
        /// <summary>
        /// This list is shared by every window, and the constructor above is its only writer.
        /// </summary>
        private static List<GalbevelUIWindow> instantiates = new List<GalbevelUIWindow>();

        public static GalbevelUIWindow CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIWindow>(parent, them);
        }

        public virtual void Hide()
        {

        }
        public virtual void Show()
        {

        }
        public void Close()
        {
        }
        public void Open()
        {

        }
    }
}
