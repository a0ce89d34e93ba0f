// Stand-ins for UnityEngine's RectTransform, Canvas (with willRenderCanvases, raised at each frame's end), CanvasGroup and CanvasRenderer. A RectTransform keeps
// anchors, pivot and sizeDelta; its rect is worked out from the parent's rect as the engine documents, and
// changing a rect keeps the anchoredPosition of the children. A root Canvas spans the screen when added, so world
// positions under an overlay canvas are screen pixels; a world-space canvas takes the rect its scene gives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_pivot = new Vector2(0.5f, 0.5f), m_sizeDelta = new Vector2(100f, 100f);

        Rect ParentRect { get { return parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); } }
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = m_anchorMin + Vector2.Scale(m_anchorMax - m_anchorMin, m_pivot);
                return pr.position + Vector2.Scale(pr.size, a);
            }
        }

        public Vector2 anchorMin { get { return m_anchorMin; } set { Change(() => m_anchorMin = value); } }
        public Vector2 anchorMax { get { return m_anchorMax; } set { Change(() => m_anchorMax = value); } }
        public Vector2 pivot { get { return m_pivot; } set { Change(() => m_pivot = value); } }
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { Change(() => m_sizeDelta = value); } }
        /// <summary>The pivot's position relative to the anchors' reference point.</summary>
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set { Vector2 p = AnchorReference + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 p = anchoredPosition; return new Vector3(p.x, p.y, localPosition.z); }
            set { Vector2 p = AnchorReference + (Vector2)value; localPosition = new Vector3(p.x, p.y, value.z); }
        }
        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentRect.size, m_anchorMax - m_anchorMin) + m_sizeDelta;
                return new Rect(-Vector2.Scale(size, m_pivot), size);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 sd = m_sizeDelta;
            float parentSize = i == 0 ? ParentRect.width : ParentRect.height;
            float span = i == 0 ? m_anchorMax.x - m_anchorMin.x : m_anchorMax.y - m_anchorMin.y;
            if (i == 0) sd.x = size - parentSize * span; else sd.y = size - parentSize * span;
            sizeDelta = sd;
        }
        /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }

        internal void CopyRectFrom(RectTransform r) { m_anchorMin = r.m_anchorMin; m_anchorMax = r.m_anchorMax; m_pivot = r.m_pivot; m_sizeDelta = r.m_sizeDelta; }

        /// <summary>Applies a change to this rect, keeping its own and every descendant's anchoredPosition.</summary>
        void Change(Action apply)
        {
            var kept = new List<(RectTransform t, Vector2 p)>();
            Collect(this, kept);
            apply();
            foreach (var k in kept) k.t.anchoredPosition = k.p;
        }
        static void Collect(RectTransform t, List<(RectTransform, Vector2)> kept)
        {
            kept.Add((t, t.anchoredPosition));
            foreach (Transform c in t.m_children) if (c is RectTransform rc) Collect(rc, kept);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        /// <summary>A nested canvas that overrides sorting draws at its own sortingOrder, not within its parent canvas;
        /// a higher order draws over a lower (a root canvas sorts by its own).</summary>
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent) { Canvas c = t.GetComponent<Canvas>(); if (c != null) root = c; }
                return root;
            }
        }
        public delegate void WillRenderCanvases();
        /// <summary>Raised as the canvases are about to render, at each frame's end (the UI's layout pass listens).</summary>
        public static event WillRenderCanvases willRenderCanvases;
        internal static void RenderCanvases() { willRenderCanvases?.Invoke(); }
        /// <summary>A root overlay canvas spans the screen, with its pivot at the screen's centre.</summary>
        internal override void OnAddedToGameObject()
        {
            if (!(transform is RectTransform rt) || transform.parent != null) return;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in for RectTransformUtility: screen points to a rect's local plane (a null camera means a
    /// screen-space overlay canvas, where a screen point is a world point).</summary>
    public static class RectTransformUtility
    {
        /// <summary>A world point on the screen; with no camera (an overlay canvas) the world position is the screen position.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (cam == null) world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            else
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                var plane = new Plane(rect.rotation * -Vector3.forward, rect.position);
                if (!plane.Raycast(ray, out float enter)) return false;
                world = ray.GetPoint(enter);
            }
            localPoint = (Vector2)rect.InverseTransformPoint(world);
            return true;
        }
    }
}
