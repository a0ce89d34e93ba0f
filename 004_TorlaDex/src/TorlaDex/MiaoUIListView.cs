/*
 * Lays items out in a single row or column, the one-dimensional form of the grid layout. Item i
 * occupies the cell at i * ItemSize.x in horizontal mode or i * ItemSize.y in vertical mode, and
 * only cells overlapping the visible window keep a view. Setting ViewPortOffset moves ContentPanel
 * through contentOffset and calls UpdateUI, which creates views for cells entering the window and
 * deletes views for those leaving it. Each new view is announced through OnItemUpdateUI with its
 * data index, and dictDisplayVI maps indexes to the views currently shown.
 */
using TorlaDex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex
{
    [ExecuteInEditMode]
    public class MiaoUIListView : GalbevelUICollectionView<GalbevelUIView>
    {
        public GalbevelUIView ItemTemplate;
        public GalbevelUIView ContentPanel;



        public Vector2 ItemSize = new Vector2(100,100);

        /// <summary>
        /// Maps a data index to its displayed view; only indexes inside the window at the last
        /// UpdateUI are present.
        /// </summary>
        Dictionary<int, GalbevelUIView> dictDisplayVI = new Dictionary<int, GalbevelUIView>();


        public enum ListViewLayoutMode
        {
            horizontal,
            vertical
        }

        public ListViewLayoutMode LayoutMode;


        /// <summary>
        /// Window position in layout space with y growing downward; x is the negation of
        /// contentOffset.x and y equals it, e.g. (0, 200) places ContentPanel at (0, 200) so items
        /// from y = 200 on come into view.
        /// </summary>
        public Vector2 ViewPortOffset
        {
            get
            {
                var p = -contentOffset;
                p.y = -p.y;
                return p;
            }

            set
            {
                contentOffset = -value;
                contentOffset.y = -contentOffset.y;
                UpdateUI();
            }
        }
        
        //overrides
        public override int ItemCount { get=>itemCount; set=>itemCount = value; }

        public override void UpdateLayout() { base.UpdateLayout(); }


        [SerializeField]
        Vector2 contentOffset;

        [SerializeField]
        int itemCount;
        
        /// <summary>
        /// Creates a view only once per index; the y flip turns downward layout coordinates into
        /// the view's rect, so item 2 in vertical mode with height 100 gets y = -200.
        /// </summary>
        public void _ShowItemView(int i, Rect rect)
        {
            if (!dictDisplayVI.ContainsKey(i))
            {
                var view = ItemTemplate.CreateNew<GalbevelUIView>(ContentPanel.transform);
                dictDisplayVI.Add(i,view);
                rect.y = -rect.y;
                view.LocalRect = rect;
                view.Show();
                OnItemUpdateUI?.Invoke(this, new ItemViewUpdateArgs(view,i));
            }
        }
        /// <summary>
        /// Does nothing for an index with no view, so UpdateUI can call it for every off-screen
        /// item.
        /// </summary>
        public void _HideItemView(int i)
        {
            if (dictDisplayVI.ContainsKey(i))
            {
                dictDisplayVI[i].Delete();
                dictDisplayVI.Remove(i);
            }
        }



        /// <summary>
        /// Raised once per newly created view with its data index, so subscribers can fill it.
        /// </summary>
        public event EventHandler<ItemViewUpdateArgs> OnItemUpdateUI;
        public class ItemViewUpdateArgs:EventArgs
        {
            public GalbevelUIView ItemView;
            public int DataIndex;

            public ItemViewUpdateArgs(GalbevelUIView itemView,int dataIndex)
            {
                ItemView = itemView;
                DataIndex = dataIndex;
            }
        }




        /// <summary>
        /// Runs in order: delete views the dictionary does not track, move the panel, place the
        /// window at the scroll offset, drop views past ItemCount, then test every item cell for
        /// overlap. The loops stop at ItemCount, so no index past the data reaches _ShowItemView.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            //做复位操作

            ContentPanel.gameObject.ForEachOnlyRootChildren((item) =>
            {
                var it = item.GetComponent<GalbevelUIView>();
                if (it != null && !dictDisplayVI.ContainsValue(it))
                {
                    it.Delete();
                }
            });

            ContentPanel.transform.localPosition = contentOffset;


            Rect displayRect = this.LocalRect;
            displayRect.position= ViewPortOffset;
                Debug.Log("displayRect=" + displayRect);
            // Views of indexes at or past ItemCount (items deleted) go; the loops below reach only the indexes that remain.
            foreach (int gone in dictDisplayVI.Keys.Where(k => k >= itemCount).ToList()) _HideItemView(gone);
            switch (LayoutMode)
            {
                case ListViewLayoutMode.horizontal:
                    //开始填入数据
                    for (int j = 0; j < itemCount; ++j)
                    {
                        int index = j;
                        // Horizontal mode lines items up along x at y 0, e.g. with width 100, item
                        // 3 covers x 300 to 400.
                        Vector2 p = new Vector2(ItemSize.x * j, 0);
                        Rect rect = new Rect(p, ItemSize);
                        if (displayRect.Overlaps(rect))
                        {
                            _ShowItemView(index, rect);
                        }
                        else
                        {
                            _HideItemView(index);
                        }
                    }
                    break;
                case ListViewLayoutMode.vertical:
                    //开始填入数据
                    for (int i = 0; i < itemCount; ++i)
                    {
                        int index = i;
                        Vector2 p = new Vector2(0, ItemSize.y * i);
                        Rect rect = new Rect(p, ItemSize);
                        if (displayRect.Overlaps(rect))
                        {
                            _ShowItemView(index, rect);
                        }
                        else
                        {
                            _HideItemView(index);
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Outside play mode the list is laid out at once so it shows in the editor.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            if (!UnityEngine.Application.isPlaying)
            {
                UpdateUI();
            }
        }
        public override void Start()
        {
            base.Start();
            OnItemUpdateUI += MiaoUIListView_OnItemUpdateUI;
        }

        /// <summary>
        /// Refreshed on every editor update while not playing.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!Application.isPlaying)
            {
                UpdateUI();
            }
        }

        private void MiaoUIListView_OnItemUpdateUI(object sender, ItemViewUpdateArgs e)
        {
            Debug.Log("ItemUpdateUI="+e.DataIndex);
        }


        /// <summary>
        /// Throws KeyNotFoundException for an index that is not displayed.
        /// </summary>
        public override GalbevelUIView FindItemView(int index)
        {
            return dictDisplayVI[index];
        }
        public override GalbevelUIView[] FindAllDisplayedItemView()
        {
            return dictDisplayVI.Values.ToArray();
        }
        /// <summary>
        /// Returns -1 when the view is not currently displayed.
        /// </summary>
        public override int FindItemIndex(GalbevelUIView view)
        {
            foreach (var item in dictDisplayVI)
            {
                if (view == item.Value)
                {
                    return item.Key;
                }
            }
            return -1;
        }
    }
}
