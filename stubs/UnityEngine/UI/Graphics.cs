// Stand-in for UnityEngine.UI's graphics and layout components: Graphic (colour, raycast target), Image,
// RawImage, Text, Shadow/Outline, RectMask2D, LayoutElement and the layout groups. They keep what a script sets; nothing is
// drawn. The layout pass, run at each frame's end (Canvas.willRenderCanvases) and before the event system's hit test, has each grid group place its active children. A graphic's UpdateGeometry fills a VertexHelper through
// OnPopulateMesh and keeps it (`vertexHelper`), as the engine does before it hands the mesh to the renderer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        /// <summary>The vertices and triangles of the last UpdateGeometry.</summary>
        public VertexHelper vertexHelper { get; } = new VertexHelper();
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
        protected virtual void UpdateGeometry() { OnPopulateMesh(vertexHelper); }
    }

    /// <summary>A graphic's mesh as it is built: vertices (position, colour, uv) and triangles by index.</summary>
    public class VertexHelper
    {
        readonly List<Vector3> m_positions = new List<Vector3>();
        readonly List<Color> m_colors = new List<Color>();
        readonly List<int> m_indices = new List<int>();
        public void Clear() { m_positions.Clear(); m_colors.Clear(); m_indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { m_positions.Add(position); m_colors.Add(color); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_indices.Add(idx0); m_indices.Add(idx1); m_indices.Add(idx2); }
    }

    /// <summary>A graphic that decides whether a screen point over its rect hits it.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        /// <summary>How the sprite fills the rect (kept; nothing is drawn).</summary>
        public enum Type { Simple, Sliced, Tiled, Filled }
        /// <summary>How a Filled image fills (kept; nothing is drawn).</summary>
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        /// <summary>The side or corner the fill starts from (kept).</summary>
        public int fillOrigin { get; set; }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        Sprite m_overrideSprite;
        /// <summary>A sprite shown instead of sprite while set; reads as sprite when none is set.</summary>
        public Sprite overrideSprite { get { return m_overrideSprite != null ? m_overrideSprite : sprite; } set { m_overrideSprite = value; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public FontStyle fontStyle { get; set; }
        /// <summary>Called when the font's texture is rebuilt; the text is redrawn (here: nothing to do).</summary>
        public void FontTextureChanged() { }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }

    /// <summary>Clips its children to its rect (on an overlay canvas): a graphic's part outside it takes no pointer.</summary>
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            var c = new Vector3[4];
            ((RectTransform)transform).GetWorldCorners(c);
            return sp.x >= c[0].x && sp.x <= c[2].x && sp.y >= c[0].y && sp.y <= c[2].y;
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        /// <summary>The layout system's passes: SetLayoutHorizontal and SetLayoutVertical place the group's children.</summary>
        public virtual void CalculateLayoutInputHorizontal() { }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        static LayoutGroup() { Canvas.willRenderCanvases += LayoutAll; }
        /// <summary>The engine's layout pass (run as the canvases render, at each frame's end, and before the event system's
        /// hit test): every enabled group on an active object places its children.</summary>
        internal static void LayoutAll()
        {
            foreach (LayoutGroup g in FindObjectsOfType<LayoutGroup>()) { g.SetLayoutHorizontal(); g.SetLayoutVertical(); }
        }
        /// <summary>The active children that the group places.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                    if (transform.GetChild(i) is RectTransform c && c.gameObject.activeSelf) list.Add(c);
                return list;
            }
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal() { }
        public override void SetLayoutVertical() { }
    }

    /// <summary>Places the active children in cells of cellSize, spacing apart, a row after another from the top left,
    /// as many to a row as the group's width holds (at least one).</summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal() { Place(); }
        public override void SetLayoutVertical() { Place(); }
        void Place()
        {
            int perRow = Mathf.Max(1, Mathf.FloorToInt((((RectTransform)transform).rect.width + spacing.x) / (cellSize.x + spacing.x)));
            List<RectTransform> children = rectChildren;
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform c = children[i];
                c.anchorMin = c.anchorMax = new Vector2(0, 1);
                c.sizeDelta = cellSize;
                c.anchoredPosition = new Vector2(i % perRow * (cellSize.x + spacing.x) + cellSize.x * c.pivot.x,
                    -(i / perRow) * (cellSize.y + spacing.y) - cellSize.y * (1 - c.pivot.y));
            }
        }
    }
}
