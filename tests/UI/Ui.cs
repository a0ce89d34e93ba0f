// Builds UI objects as a scene or prefab would hold them, and delivers pointer events as the event system does.
using System;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tests.UI
{
    static class Ui
    {
        /// <summary>A UI object (RectTransform) under parent, with the given components.</summary>
        public static GameObject Node(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }
        public static T Add<T>(string name, Transform parent) where T : Component { return Node(name, parent).AddComponent<T>(); }

        /// <summary>An inactive root: what is built under it wakes when it is activated, with its fields set.</summary>
        public static GameObject Root(string name) { GameObject go = Node(name); go.SetActive(false); return go; }

        /// <summary>A GalbevelUIButton with an image and a label, as the button prefab has them.</summary>
        public static GalbevelUIButton Button(string name, Transform parent, string text = null)
        {
            var b = Add<GalbevelUIButton>(name, parent);
            b.imageView = Add<Image>("Image", b.transform);
            b.textView = Add<Text>("Text", b.transform);
            if (text != null) b.Text = text;
            return b;
        }

        public static GalbevelUIPanel Panel(string name, Transform parent) { return Add<GalbevelUIPanel>(name, parent); }

        /// <summary>A left click on the object, delivered to its handlers.</summary>
        public static void Click(Component c)
        {
            ExecuteEvents.Execute(c.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>The screen point at the centre of a UI part (seen through its canvas's camera, unless an overlay).</summary>
        public static Vector3 CentreOf(Component c)
        {
            var rt = (RectTransform)c.transform;
            Canvas root = c.GetComponentInParent<Canvas>()?.rootCanvas;
            Camera cam = root == null || root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
            Vector2 p = RectTransformUtility.WorldToScreenPoint(cam, rt.TransformPoint(rt.rect.center));
            return new Vector3(p.x, p.y, 0);
        }

        /// <summary>Moves the mouse to the centre of a UI part, then presses and releases the left button there, as a
        /// device would (the event system delivers the press to whatever the pointer reaches).</summary>
        public static void Press(Component c)
        {
            Input.mousePosition = CentreOf(c);
            Engine.Frame(1f / 60);
            Tap(KeyCode.Mouse0);
        }

        /// <summary>Presses and releases a key (or mouse button) over two frames, as a device would.</summary>
        public static void Tap(KeyCode key)
        {
            Input.SetKey(key, true); Engine.Frame(1f / 60);
            Input.SetKey(key, false); Engine.Frame(1f / 60);
        }
    }
}
