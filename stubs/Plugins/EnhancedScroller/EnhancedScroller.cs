// Stand-in for the EnhancedScroller plugin (namespace EnhancedUI.EnhancedScroller, with EnhancedUI.SmallList): a
// scroll list that asks its delegate how many cells there are, their sizes and the cell view of each, and reuses
// the views it made. Here ReloadData asks for every cell at once (all are taken as visible) and puts each view
// under the scroller's content; cell views made from a prefab are kept and handed out again on the next reload.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    /// <summary>A list that grows as items are added (the plugin's light List).</summary>
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public T this[int i] { get { return items[i]; } set { items[i] = value; } }
        public void Add(T item) { items.Add(item); }
        public void Remove(T item) { items.Remove(item); }
        public void Clear() { items.Clear(); }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    /// <summary>One cell's view; dataIndex and cellIndex are set when the scroller shows it.</summary>
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public int cellIndex;
        internal EnhancedScrollerCellView prefab;
        /// <summary>Redraws the view from its data; the plugin leaves it to the cell views that override it.</summary>
        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate { get; set; }
        /// <summary>Where cell views go (the scroll rect's content); the scroller itself when unset.</summary>
        public RectTransform container;

        readonly List<EnhancedScrollerCellView> active = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        /// <summary>Drops the shown views to be reused, then asks the delegate for each cell.</summary>
        public void ReloadData()
        {
            foreach (var v in active)
            {
                v.gameObject.SetActive(false);
                recycled.Add(v);
            }
            active.Clear();
            if (Delegate == null) return;
            int n = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < n; i++)
            {
                Delegate.GetCellViewSize(this, i);
                var view = Delegate.GetCellView(this, i, i);
                if (view == null) continue;
                view.dataIndex = i;
                view.cellIndex = i;
                view.transform.SetParent(container != null ? container : transform, false);
                active.Add(view);
            }
        }

        /// <summary>A view of the prefab's kind: a recycled one if there is one, else a new copy.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            int i = recycled.FindIndex(v => v.prefab == cellPrefab);
            if (i >= 0)
            {
                var reused = recycled[i];
                recycled.RemoveAt(i);
                return reused;
            }
            var view = Instantiate(cellPrefab);
            view.prefab = cellPrefab;
            return view;
        }
    }
}
