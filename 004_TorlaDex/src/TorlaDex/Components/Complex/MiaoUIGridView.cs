/*
 * Lays out ItemCount cells in a grid and keeps a view only for the cells that overlap the visible
 * window. Views are cloned from ItemTemplate under ContentPanel and deleted when their cells
 * scroll out. Row and column counts come from LayoutMode plus the serialized rowCount and
 * colCount, and every size, scrollbar and layout method recomputes them on each call. Scrolling
 * flows from the scrollbars or the mouse wheel through SetScrollbarOffset_X/Y into ViewPortOffset,
 * whose setter stores contentOffset and calls UpdateUI. UpdateUI moves ContentPanel, tests each
 * cell rect against the window and shows or hides views, keyed by data index in dictDisplayVI,
 * while OnItemUpdateUI lets callers fill each new view.
 */
using TorlaDex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{
    /*
    实现思路：只为落在视窗内的数据项创建视图，滑出视窗的视图会被删除。
     
     [enum](enum) : GridView支持几种排列模式

[function](function) : 获取GridView的总行数

[function](function) : 获取GridView的总列数

[function](function) : 获取GridView的宽度

[function](function) : 获取GridView的高度

[function](function) : 获取滚动条的宽度比例

[function](function) : 获取滚动条的高度比例

[function](function) : 水平滚动到某个位置，取值[0,1],表示滚动占比

[function](function) : 垂直滚动到某个位置，取值[0,1],表示滚动占比

[function](function) : 水平滚动到视窗里包含某1列, 取值[1,列数]

[function](function) : 垂直滚动到视窗里包含某1行, 取值[1,行数]
     */
    [ExecuteInEditMode]
    public class MiaoUIGridView: GalbevelUICollectionView<GalbevelUIView>,IScrollHandler
    {
        /// <summary>
        /// Cloned once for every cell that becomes visible.
        /// </summary>
        public GalbevelUIView ItemTemplate;
        /// <summary>
        /// Parent of the item views; UpdateUI deletes any view under it that the dictionary does
        /// not track, and moves it to contentOffset to scroll.
        /// </summary>
        public GalbevelUIView ContentPanel;


        /// <summary>
        /// Optional; when set, its size shows the visible fraction of the content height and its
        /// value (0 to 1) drives vertical scrolling.
        /// </summary>
        public Scrollbar VerticalScrollBar;
        public Scrollbar HorizontalScrollBar;

        /// <summary>
        /// Size of one cell; the cell at row i, column j occupies the rect starting at (j * x, i *
        /// y) in layout space, where y grows downward.
        /// </summary>
        public Vector2 ItemSize = new Vector2(347, 270);

        /// <summary>
        /// Maps a data index to the view currently shown for it; holds only cells that overlapped
        /// the window on the last UpdateUI.
        /// </summary>
        Dictionary<int, GalbevelUIView> dictDisplayVI = new Dictionary<int, GalbevelUIView>();




        //GridView支持几种排列模式
        public enum GridViewLayoutMode
        {
            Auto,//程序自动判断行列数目
            /// <summary>
            /// Uses rowCount rows and ceil(ItemCount / rowCount) columns, e.g. 10 items in 3 rows
            /// give 4 columns and 12 cells.
            /// </summary>
            FixedRowCount,
            /// <summary>
            /// Uses colCount columns and ceil(ItemCount / colCount) rows, e.g. 10 items in 3
            /// columns give 4 rows.
            /// </summary>
            FixedColCount,
            /// <summary>
            /// Uses rowCount and colCount as set, regardless of ItemCount; cells past ItemCount get
            /// no view, and items past rowCount * colCount are never shown.
            /// </summary>
            FixedRowColCount
        }

        //GridView支持几种排列模式

        public GridViewLayoutMode LayoutMode;

        /// <summary>
        /// Scroll position in layout space: the top-left of the visible window measured from the
        /// content origin, with y growing downward. Only x is negated relative to contentOffset,
        /// e.g. a viewport of (100, 50) puts ContentPanel at (-100, 50), moving the content left
        /// and up to bring lower-right cells into view.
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
                // Setting stores the converted offset and refreshes the views at once, so callers
                // need no separate UpdateUI.
                contentOffset = -value;
                contentOffset.y = -contentOffset.y;
                UpdateUI();
            }
        }
        

        //获取GridView的总列数
        public int GetCol()
        {
            // Column count per layout mode; it must agree with the loops in UpdateUI, which
            // compute the same counts on their own.
            switch (this.LayoutMode)
            {
                case GridViewLayoutMode.Auto:
                    // Auto makes a square grid: 10 items give ceil(sqrt(10)) = 4 columns and 4
                    // rows, so 6 cells stay empty.
                    int col = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    int row = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    return col;
                case GridViewLayoutMode.FixedRowCount:
                    int rowCountFix = rowCount;
                    int colCountFix = (int)Math.Ceiling((double)itemCount / (double)rowCountFix);
                    return colCountFix;
                case GridViewLayoutMode.FixedColCount:
                    int colCountFix2 = colCount;
                    int rowCountFix2 = (int)Math.Ceiling((double)itemCount / (double)colCountFix2);
                    return colCountFix2;
                case GridViewLayoutMode.FixedRowColCount:
                    int col2 = colCount;
                    int row2 = rowCount;
                    return col2;
                default:
                    return 0;
            }
        }
        //获取GridView的总行数
        public int GetRow()
        {
            switch (this.LayoutMode)
            {
                case GridViewLayoutMode.Auto:
                    int col = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    int row = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    return row;
                case GridViewLayoutMode.FixedRowCount:
                    int rowCountFix = rowCount;
                    int colCountFix = (int)Math.Ceiling((double)itemCount / (double)rowCountFix);
                    return rowCountFix;
                case GridViewLayoutMode.FixedColCount:
                    int colCountFix2 = colCount;
                    int rowCountFix2 = (int)Math.Ceiling((double)itemCount / (double)colCountFix2);
                    return rowCountFix2;
                case GridViewLayoutMode.FixedRowColCount:
                    int col2 = colCount;
                    int row2 = rowCount;
                    return row2;
                default:
                    return 0;
            }

        }

        /// <summary>
        /// Content width is the column count times ItemSize.x, e.g. 4 columns of 347 give 1388.
        /// </summary>
        public float GetContentWidth()
        {
            switch (this.LayoutMode)
            {
                case GridViewLayoutMode.Auto:
                    int col = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    int row = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    return this.ItemSize.x * col;
                case GridViewLayoutMode.FixedRowCount:
                    int rowCountFix = rowCount;
                    int colCountFix = (int)Math.Ceiling((double)itemCount / (double)rowCountFix);
                    Debug.Log(rowCountFix + "," + colCountFix + "======================");

                    return this.ItemSize.x * colCountFix;
                case GridViewLayoutMode.FixedColCount:
                    int colCountFix2 = colCount;
                    int rowCountFix2 = (int)Math.Ceiling((double)itemCount / (double)colCountFix2);
                    return this.ItemSize.x * colCountFix2;
                case GridViewLayoutMode.FixedRowColCount:
                    int col2 = colCount;
                    int row2 = rowCount;
                    return this.ItemSize.x * col2;
                default:
                    return 0;
            }

        }
        /// <summary>
        /// Content height is the row count times ItemSize.y, with rows counted the same way as
        /// GetRow.
        /// </summary>
        public float GetContentHeight()
        {
            switch (this.LayoutMode)
            {
                case GridViewLayoutMode.Auto:
                    int col = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    int row = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    var height = this.ItemSize.y * row;
                    return height;
                case GridViewLayoutMode.FixedRowCount:
                    int rowCountFix = rowCount;
                    int colCountFix = (int)Math.Ceiling((double)itemCount / (double)rowCountFix);
                    return this.ItemSize.y * rowCountFix;
                case GridViewLayoutMode.FixedColCount:
                    int colCountFix2 = colCount;
                    int rowCountFix2 = (int)Math.Ceiling((double)itemCount / (double)colCountFix2);
                    return this.ItemSize.y * rowCountFix2;
                case GridViewLayoutMode.FixedRowColCount:
                    int col2 = colCount;
                    int row2 = rowCount;
                    return this.ItemSize.y * row2;
                default:
                    return 0;
            }
        }
        //获取滚动条的宽度比例
        public float GetScrollbarWidth()
        {
            // Fraction of the content width that fits in the view, e.g. a 500-wide view over 1388
            // of content gives about 0.36; UpdateUI uses it as the horizontal scrollbar's handle
            // size.
            var displayWidth = LocalRect.width;
            var contentWidth = GetContentWidth();
            return displayWidth / contentWidth;
        }
        //获取滚动条的高度比例
        public float GetScrollbarHeight()
        {
            var displayHeight = LocalRect.height;
            var contentHeight = GetContentHeight();
            return displayHeight / contentHeight;
        }

        public void SetScrollbarOffset_X(float x)
        {
            var vpoffset = ViewPortOffset;
            var displayWidth = LocalRect.width;
            // Maps progress 0..1 onto the scrollable range, content width minus view width, e.g.
            // 1388 - 500 = 888, so 0.5 scrolls to x = 444.
            vpoffset.x = (GetContentWidth() - displayWidth) * x;
            ViewPortOffset = vpoffset;
            UpdateUI();
        }
        public void SetScrollbarOffset_Y(float y)
        {
            var vpoffset = ViewPortOffset;
            var displayHeight = LocalRect.height;
            // Same mapping for height: progress times (content height minus view height).
            vpoffset.y = (GetContentHeight() - displayHeight) * y;
            ViewPortOffset = vpoffset;
            UpdateUI();
        }

        //水平滚动到视窗里包含某1列, 取值[1,列数]
        public void SetViewportToCol(float col)
        {
            // Progress is the requested column divided by the column count, e.g. column 2 of 4
            // gives 0.5 and the last column gives 1, the far end.
            var row = GetCol();
            var progress = col / row;
            SetScrollbarOffset_X(progress);
        }
        //垂直滚动到视窗里包含某1行, 取值[1,行数]
        public void SetViewportToRow(float row)
        {
            // Progress is the requested row divided by the row count, then passed to the vertical
            // scroll.
            var col = GetRow();
            var progress = row / col;
            SetScrollbarOffset_Y(progress);
        }

        
        //overrides
        public override int ItemCount { get => itemCount; set => itemCount = value; }
        /// <summary>
        /// Setting RowCount or ColCount only stores the value; the new counts take effect on the
        /// next UpdateUI.
        /// </summary>
        public int RowCount { get => rowCount; set => rowCount = value; }
        public int ColCount { get => colCount; set => colCount = value; }

        public override void UpdateLayout() { base.UpdateLayout(); }


        /// <summary>
        /// Serialized so the scroll position persists with the component; UpdateUI rebuilds the
        /// visible views from it.
        /// </summary>
        [SerializeField]
        Vector2 contentOffset;

        /// <summary>
        /// Number of data items; only indexes 0 to itemCount - 1 can get views.
        /// </summary>
        [SerializeField]
        int itemCount;

        /// <summary>
        /// Read only by FixedRowCount and FixedRowColCount.
        /// </summary>
        [SerializeField]
        int rowCount;

        /// <summary>
        /// Read only by FixedColCount and FixedRowColCount.
        /// </summary>
        [SerializeField]
        int colCount;


        /// <summary>
        /// Creates a view only once per index, and none for a cell past ItemCount, so repeated calls
        /// while the cell stays visible do nothing. Cell rects are laid out with y growing downward, so y is negated for the local
        /// UI position. Subscribers to OnItemUpdateUI fill the new view with data.
        /// </summary>
        public void _ShowItemView(int i, Rect rect)
        {
            if (i < itemCount && !dictDisplayVI.ContainsKey(i))
            {
                var view = ItemTemplate.CreateNew<GalbevelUIView>(ContentPanel.transform);
                dictDisplayVI.Add(i, view);
                rect.y = -rect.y;
                view.LocalRect = rect;
                view.Show();
                OnItemUpdateUI?.Invoke(this, new ItemViewUpdateArgs(view, i));
            }
        }
        /// <summary>
        /// Deletes the view for index i and forgets it; it does nothing when that index has no
        /// view, so UpdateUI can call it for every off-screen cell.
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
        /// Raised once per newly created item view, after the view is positioned and shown, with
        /// the view and its data index; it is not raised again while the view stays visible.
        /// </summary>
        public event EventHandler<ItemViewUpdateArgs> OnItemUpdateUI;
        public class ItemViewUpdateArgs : EventArgs
        {
            public GalbevelUIView ItemView;
            public int DataIndex;

            public ItemViewUpdateArgs(GalbevelUIView itemView, int dataIndex)
            {
                ItemView = itemView;
                DataIndex = dataIndex;
            }
        }




        /// <summary>
        /// Rebuilds the visible set in a fixed order: scrollbar sizes, removal of untracked views,
        /// panel move, removal of indexes past ItemCount, then a row-major walk over every cell
        /// that shows or hides it by overlap with the window.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            //做复位操作
            if (VerticalScrollBar!=null)
            {
                this.VerticalScrollBar.size = GetScrollbarHeight();
            }

            if (this.HorizontalScrollBar!=null)
            {
                this.HorizontalScrollBar.size = GetScrollbarWidth();
            }

            // Views under ContentPanel that the dictionary does not hold are deleted, so each
            // index keeps at most one view; when the dictionary starts empty, every existing child
            // view goes and is recreated below.
            ContentPanel.gameObject.ForEachOnlyRootChildren((item) =>
            {
                var it = item.GetComponent<GalbevelUIView>();
                if (it != null && !dictDisplayVI.ContainsValue(it))
                {
                    it.Delete();
                }
            });

            // Moving the panel is what scrolls the grid; the item views stay at their fixed cell
            // positions inside it.
            ContentPanel.LocalPosition = contentOffset;


            // The window keeps the view's own size but sits at the scroll offset in layout space,
            // so it can be compared directly with cell rects.
            Rect displayRect = this.LocalRect;
            displayRect.position = ViewPortOffset;
            // Views of indexes at or past ItemCount (items deleted) go; the loops below reach only the indexes that remain.
            foreach (int gone in dictDisplayVI.Keys.Where(k => k >= itemCount).ToList()) _HideItemView(gone);

            switch (LayoutMode)
            {
                case GridViewLayoutMode.Auto:
                    //计算出行列数目
                    int col = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    int row = (int)Math.Ceiling(Math.Sqrt((double)itemCount));
                    //开始填入数据
                    for (int i = 0; i < row; ++i)
                    {
                        for (int j = 0; j < col; ++j)
                        {
                            // Row-major index: with 4 columns, row 1 column 2 is index 6; cells
                            // whose index reaches ItemCount are skipped by _ShowItemView.
                            int index = j + i * col;
                            Vector2 p = new Vector2(ItemSize.x * j, ItemSize.y * i);
                            Rect rect = new Rect(p, ItemSize);
                            // Cells touching the window get a view; every other cell has its view
                            // deleted.
                            if (displayRect.Overlaps(rect))
                            {
                                _ShowItemView(index, rect);
                            }
                            else
                            {
                                _HideItemView(index);
                            }
                        }
                    }
                    break;
                case GridViewLayoutMode.FixedRowCount:

                    int rowCountFix = rowCount;
                    int colCountFix = (int)Math.Ceiling((double)itemCount / (double)rowCountFix);
                    //开始填入数据
                    for (int i = 0; i < rowCountFix; ++i)
                    {
                        for (int j = 0; j < colCountFix; ++j)
                        {
                            // The stride is the computed column count, so with 3 rows and 4
                            // columns, row 2 column 1 is index 9.
                            int index = j + i * colCountFix;
                            Vector2 p = new Vector2(ItemSize.x * j, ItemSize.y * i);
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
                    }
                    break;
                case GridViewLayoutMode.FixedColCount:
                    int colCountFix2 = colCount;
                    int rowCountFix2 = (int)Math.Ceiling((double)itemCount / (double)colCountFix2);
                    //开始填入数据
                    for (int i = 0; i < rowCountFix2; ++i)
                    {
                        for (int j = 0; j < colCountFix2; ++j)
                        {
                            int index = j + i * colCountFix2;
                            Vector2 p = new Vector2(ItemSize.x * j, ItemSize.y * i);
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
                    }
                    break;
                case GridViewLayoutMode.FixedRowColCount:
                    int col2 = colCount;
                    int row2 = rowCount;

                    //开始填入数据
                    for (int i = 0; i < row2; ++i)
                    {
                        for (int j = 0; j < col2; ++j)
                        {
                            // colCount is the stride here, so the data wraps after colCount items
                            // whatever rowCount is.
                            int index = j + i * col2;
                            Vector2 p = new Vector2(ItemSize.x * j, ItemSize.y * i);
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
                    }
                    break;
            }
        }


        /// <summary>
        /// Outside play mode the grid is laid out immediately so it appears in the editor.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            if (!Application.isPlaying)
            {
                UpdateUI();
            }
        }
        public override void Start()
        {
            base.Start();
            // Adds a handler that only logs each index as its view is created.
            OnItemUpdateUI += MiaoUIListView_OnItemUpdateUI;
        }
        /// <summary>
        /// Each scrollbar's value (0 to 1) becomes scroll progress; the listeners go through
        /// SetScrollbarOffset_X/Y, which move the content and refresh.
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();

            if (HorizontalScrollBar!=null)
            {
                HorizontalScrollBar.onValueChanged.AddListener(value =>
                {
                    SetScrollbarOffset_X(value);
                });
            }


            if (VerticalScrollBar!=null)
            {
                VerticalScrollBar.onValueChanged.AddListener(value =>
                {
                    SetScrollbarOffset_Y(value);
                });
            }

        }

        /// <summary>
        /// Outside play mode the layout is refreshed on every editor update, so edits to counts,
        /// sizes or offset show at once.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!Application.isPlaying)
            {
                UpdateUI();
            }
        }

        public override void OnValidate()
        {
        }
       
        private void MiaoUIListView_OnItemUpdateUI(object sender, ItemViewUpdateArgs e)
        {
            Debug.Log("ItemUpdateUI=" + e.DataIndex);
        }


        #region 处理滚轮事件
        /// <summary>
        /// The wheel delta is scaled down by 20, so a delta of 1 moves a scrollbar by 0.05.
        /// Vertical subtracts, so a positive y delta moves the vertical value toward 0. Invoking
        /// onValueChanged routes the new value through the listeners added in InitUI.
        /// </summary>
        public void OnScroll(PointerEventData eventData)
        {
            var delta = eventData.scrollDelta / 20;
            if (HorizontalScrollBar!=null)
            {
                //横向滚动
                HorizontalScrollBar.value += delta.x;
                HorizontalScrollBar.onValueChanged.Invoke(HorizontalScrollBar.value);
            }

            if (VerticalScrollBar!=null)
            {
                //向下，向下滚动
                VerticalScrollBar.value -= delta.y;
                VerticalScrollBar.onValueChanged.Invoke(VerticalScrollBar.value);
            }
        }
        #endregion




        /// <summary>
        /// Only displayed indexes are in the dictionary; any other index throws
        /// KeyNotFoundException.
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
        /// Linear search over the displayed views; returns -1 for a view that is not currently
        /// shown.
        /// </summary>
        public override int FindItemIndex(GalbevelUIView view)
        {
            foreach (var item in dictDisplayVI)
            {
                if (item.Value == view)
                {
                    return item.Key;
                }
            }
            return -1;
        }
    }
}
