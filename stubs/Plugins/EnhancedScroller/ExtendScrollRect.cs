// Stand-in for ExtendScrollRect (namespace EnhancedUI.EnhancedScroller, with IExtendScrollRectDelegate): a ScrollRect
// that lists its cells the EnhancedScroller way (a delegate gives the count, the sizes and each cell's view, views made
// from a prefab are reused) and moves its list one cell up or down. Here the cells that fit in the viewport, from the
// first shown one down, are asked for; a move hands out only the cells that come into view and keeps the others.
// Moves are immediate (no tween is played).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public interface IExtendScrollRectDelegate
    {
        int GetNumberOfCells(ExtendScrollRect scroller);
        float GetCellViewSize(ExtendScrollRect scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(ExtendScrollRect scroller, int dataIndex, int cellIndex);
    }

    public class ExtendScrollRect : ScrollRect
    {
        public enum TweenType { }

        public IExtendScrollRectDelegate Delegate { get; set; }
        /// <summary>The object the cell views go under: the content.</summary>
        public GameObject obj { get { return content != null ? content.gameObject : null; } }

        readonly Dictionary<int, EnhancedScrollerCellView> active = new Dictionary<int, EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        int first;

        /// <summary>Drops the shown views to be reused and asks the delegate again for the cells in view.</summary>
        public void ReloadData()
        {
            foreach (var v in active.Values) Recycle(v);
            active.Clear();
            first = 0;
            Show();
        }

        /// <summary>Moves the list by one cell (up: towards the first), then calls done.</summary>
        public void MoveItemPosition(TweenType tweenType, float time, Action done, bool up)
        {
            int n = Delegate != null ? Delegate.GetNumberOfCells(this) : 0;
            int to = Mathf.Clamp(first + (up ? -1 : 1), 0, Mathf.Max(0, n - 1));
            if (to != first)
            {
                first = to;
                Show();
            }
            if (done != null) done();
        }

        /// <summary>A view of the prefab's kind: a recycled one if there is one, else a new copy.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            int i = recycled.FindIndex(v => v.prefab == cellPrefab);
            if (i >= 0)
            {
                var reused = recycled[i];
                recycled.RemoveAt(i);
                reused.gameObject.SetActive(true);
                return reused;
            }
            var view = Instantiate(cellPrefab);
            view.prefab = cellPrefab;
            return view;
        }

        void Recycle(EnhancedScrollerCellView v)
        {
            v.gameObject.SetActive(false);
            recycled.Add(v);
        }

        /// <summary>Keeps the views of the cells still in view, recycles the others and asks for the new ones (those
        /// above the kept ones from the bottom up, those below from the top down), and slides the content so the
        /// first shown cell is at the top.</summary>
        void Show()
        {
            if (Delegate == null) return;
            int n = Delegate.GetNumberOfCells(this);
            var rt = viewport != null ? viewport : transform as RectTransform;
            float height = rt != null ? rt.rect.height : 0f;
            float offset = 0f;
            for (int i = 0; i < first && i < n; i++) offset += Delegate.GetCellViewSize(this, i);
            int last = first;
            for (float h = 0f; last < n; last++)
            {
                h += Delegate.GetCellViewSize(this, last);
                if (h >= height) { last++; break; }
            }
            last = Mathf.Min(last, n) - 1;
            foreach (int i in new List<int>(active.Keys))
                if (i < first || i > last) { Recycle(active[i]); active.Remove(i); }
            int keptFirst = active.Count > 0 ? int.MaxValue : first;
            foreach (int i in active.Keys) keptFirst = Math.Min(keptFirst, i);
            for (int i = keptFirst - 1; i >= first; i--) Take(i);
            for (int i = first; i <= last; i++) if (!active.ContainsKey(i)) Take(i);
            for (int i = first; i <= last; i++) if (active.ContainsKey(i)) active[i].transform.SetAsLastSibling();
            if (content != null) content.anchoredPosition = new Vector2(content.anchoredPosition.x, offset);
        }

        void Take(int dataIndex)
        {
            var view = Delegate.GetCellView(this, dataIndex, dataIndex);
            if (view == null) return;
            view.dataIndex = dataIndex;
            view.cellIndex = dataIndex;
            view.transform.SetParent(content != null ? content : transform, false);
            active[dataIndex] = view;
        }
    }
}
