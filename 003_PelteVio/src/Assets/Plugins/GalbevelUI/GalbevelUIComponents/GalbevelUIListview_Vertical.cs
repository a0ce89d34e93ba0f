/*
 * Virtualized vertical list: only rows that overlap the visible window exist, taken from a
 * GameObjectPool and given back when they leave it. The scroll position is displayoffset, in list
 * space where row i starts at i*(itemHeight+spacing). UpdateUI moves the content rect by
 * realDisplayoffset, shows newly visible indices, hides the rest and raises OnItemDisplayEvent so
 * the caller can fill each row. ShowIndex, Next and Forward animate displayoffset toward a row
 * start with a coroutine that calls UpdateUI on each step, and changing Count rebuilds every row
 * and scrolls back to row 0.
 */
using NorreVia;
using System;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Plugins.GalbevelUI.GalbevelUIComponents
{
    /// <summary>
    /// Pair of bounds with no ordering check; the list uses Range&lt;float&gt; for spans in list
    /// space.
    /// </summary>
    public class Range<T>
    {
        public T Min;
        public T Max;

        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }
    }

    public class Range : Range<object>
    {
        public Range(object min, object max) : base(min, max)
        {
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class GalbevelUIListview_Vertical : GalbevelUIComponent
    {
        public enum LayoutDirection
        {
            UpToDown,
            DownToUp
        }

        public class DisplayItemArgs : EventArgs
        {
            public int index;
            public GameObject gameobj;
            public DisplayItemArgs(int index, GameObject gameobj)
            {
                this.index = index;
                this.gameobj = gameobj;
            }
        }

        private GameObjectPool cachePool;
        public event EventHandler<DisplayItemArgs> OnItemDisplayEvent;
        public event EventHandler<DisplayItemArgs> OnItemUndisplayEvent;

        [Header("List属性")]
        public int count = 20;
        public float itemHeight = 30;
        public LayoutDirection layoutDirection = LayoutDirection.DownToUp;
        /// <summary>
        /// Maps a data index to the pooled row now showing it; each index appears at most once.
        /// </summary>
        private Dictionary<int, GameObject> showingItems = new Dictionary<int, GameObject>();
        private bool updatecurrentindex = true;
        /// <summary>
        /// End of the list at the content's anchor: 0 for DownToUp, the total height for UpToDown;
        /// offsetMax gives the other end.
        /// </summary>
        public float offsetMin
        {
            get
            {
                switch (layoutDirection)
                {
                    case LayoutDirection.DownToUp:
                        return 0;
                    case LayoutDirection.UpToDown:
                        return getHeightOfTotal();
                }
                return getHeightOfTotal();
            }
        }

        public float offsetMax
        {
            get
            {
                switch (layoutDirection)
                {
                    case LayoutDirection.DownToUp:
                        return getHeightOfTotal();
                    case LayoutDirection.UpToDown:
                        return 0;
                }
                return 0;
            }
        }
        /// <summary>
        /// Y position given to content. DownToUp shifts it down by displayoffset. UpToDown example:
        /// 20 rows, itemHeight 30, spacing 10, total 790, view height 100, displayoffset 0 gives
        /// -790+100-30 = -720, so row 0 placed at 790 sits at 70 in the view.
        /// </summary>
        public float realDisplayoffset
        {
            get
            {
                switch (layoutDirection)
                {
                    case LayoutDirection.DownToUp:
                        return -displayoffset;
                    case LayoutDirection.UpToDown:
                        return -(getHeightOfTotal() - displayoffset) + rectTransform.rect.height - itemHeight;
                }
                return -(getHeightOfTotal() - displayoffset) + rectTransform.rect.height - itemHeight;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }

            // Hides all rows and rebuilds for the new count, then Reset animates back to row 0.
            set
            {
                count = value;
                Debug.Log("listview:count = " + count);
                RefushUI();
                Reset();
            }
        }



        public RectTransform cache;
        public RectTransform content;

        [Header("数据模版")]
        public RectTransform ItemPrefab;


        [Header("List特殊")]
        public bool AdaptCount;//当数据少的时候 自适应长度
        public bool AdaptItemCell;
        public float spacing;

        public float displayoffset;//显示偏移值

        private RectTransform rectTransform;
        private int currentIndex;
        /// <summary>
        /// Height before AdaptCount shrank the list; null while the list has its normal height.
        /// </summary>
        private float? unadaptedHeight;
        private Coroutine showIndexCoroutine;
        /// <summary>
        /// Where the running scroll animation will end; hasNext reads it while showIndexCoroutine
        /// is not null.
        /// </summary>
        private float showIndexTarget;


        public override void Init()
        {
            base.Init();
            rectTransform = GetComponent<RectTransform>();
            // The template is hidden so it never shows as a row of its own.
            ItemPrefab.gameObject.SetActive(false);
        }

        /// <summary>
        /// 获得下标为index的条目的范围
        /// </summary>
        public Range<float> getItemViewRangeByIndex(int index)
        {
            // Example with itemHeight 30 and spacing 10: row 2 spans 80 to 110, and the 10 units
            // after it are gap.
            float min = index * itemHeight + index * spacing;
            float max = index * itemHeight + index * spacing + itemHeight;
            return new Range<float>(min, max);
        }

        /// <summary>
        /// 获得应该显示的范围
        /// </summary>
        public Range<float> getDisplayRange()
        {
            return new Range<float>(displayoffset, displayoffset + rectTransform.rect.height);
        }

        /// <summary>
        /// 获得第下标  与含有隔间
        /// </summary>
        public float getItemIndexByOffset_viewspacing(float offset)
        {
            // Fractional row position counting each row's gap with it: offset 100 gives 2.5.
            float index = offset / (itemHeight + spacing);
            return index;
        }

        /// <summary>
        /// 获得第下标
        /// </summary>
        public int? getItemIndexByOffset_view(float offset)
        {
            // Returns null when the offset falls in a gap. With itemHeight 30 and spacing 10,
            // dindex is 0.75; offset 65 gives 1.625, fraction 0.625, so row 1; offset 75 gives
            // 1.875, fraction 0.875, so null.
            float index = offset / (itemHeight + spacing);
            float dindex = itemHeight / (itemHeight + spacing);
            float f = index - (int)index;
            if (f < dindex)
            {
                return (int)index;
            }
            return null;
        }

        public float getHeightOfTotal()
        {
            // No gap after the last row: 20 rows of 30 with spacing 10 give 790.
            return count * (itemHeight + spacing) - spacing;
        }

        /// <summary>
        /// 返回应该显示出来的项目 下标
        /// </summary>
        public int[] GetAllDisplayIndexs()
        {
            if (count <= 0)
            {
                return null;
            }
            // Example: itemHeight 30, spacing 10, view height 100, displayoffset 45: window 45 to
            // 145, start (int)(45/40) = 1, rows 1, 2, 3 start at 40, 80, 120, and row 4 at 160
            // ends the loop.
            Range<float> rang = getDisplayRange();
            print("listview:rang = " + rang.Min + "  " + rang.Max);
            List<int> indexs = new List<int>();
            // Walks from the item under the top of the window to the last item starting inside it,
            // staying within the item count.
            for (int i = Math.Max(0, (int)getItemIndexByOffset_viewspacing(rang.Min)); i < count && getItemViewRangeByIndex(i).Min < rang.Max; i++)
            {
                indexs.Add(i);
            }
            string log = "listview:AllDisplayIndexs = ";
            foreach (var a in indexs)
            {
                log += "  " + a + "  ";
            }
            print(log);
            return indexs.ToArray();
        }

        /// <summary>
        /// 显示列表中下标为index的条目
        /// </summary>
        public void ShowItemByIndex(int index)
        {
            if (cachePool == null)
            {
                cachePool = new GameObjectPool(ItemPrefab.gameObject, cache, 3);
            }
            GameObject go = cachePool.GetObjFromPool(content);
            // Dictionary.Add throws if the index is already showing, so callers check showingItems
            // first, as UpdateUI does.
            showingItems.Add(index, go);

            RectTransform rec = go.GetComponent<RectTransform>();
            switch (layoutDirection)
            {
                case LayoutDirection.DownToUp:
                    // Bottom-left anchors make anchoredPosition.y a distance from the content's
                    // bottom; DownToUp puts row 0 lowest.
                    rec.anchorMax = rec.anchorMin = Vector2.zero;
                    rec.anchoredPosition = new Vector2(0, getItemViewRangeByIndex(index).Min);
                    break;
                case LayoutDirection.UpToDown:
                    rec.anchorMax = rec.anchorMin = Vector2.zero;
                    // UpToDown mirrors this: row 0 goes to the total height and later rows go down
                    // from there.
                    rec.anchoredPosition = new Vector2(0, getHeightOfTotal() - getItemViewRangeByIndex(index).Min);
                    break;
            }
            // Height and full list width are set on every reuse, so a recycled row never keeps an
            // old size.
            rec.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemHeight);
            rec.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width);

            // Fired after placement so handlers can bind the data for index into the row.
            if (OnItemDisplayEvent != null) OnItemDisplayEvent(this, new DisplayItemArgs(index, go));
            print("ShowIndex = " + index);
        }

        /// <summary>
        /// 回收列表中下标为index的条目
        /// </summary>
        public void HideItemByIndex(int index)
        {
            // Unknown indexes are ignored. The undisplay event fires after the row has gone back
            // to the pool, with that same GameObject.
            if (showingItems.ContainsKey(index))
            {
                GameObject go = showingItems[index];
                cachePool.Recycle(go);
                showingItems.Remove(index);
                if (OnItemUndisplayEvent != null) OnItemUndisplayEvent(this, new DisplayItemArgs(index, go));
            }
        }


        private void UpdateSize()
        {
            // Shrinks the list to fit the items only when fewer items than whole visible slots
            // exist. It grows back to the earlier height once enough items exist.
            if (AdaptCount)
            {
                float itemheight = itemHeight + spacing;
                // While shrunk, the saved height is used, so the fit count does not drop as the
                // list gets smaller.
                float tallheight = unadaptedHeight ?? rectTransform.rect.height;
                // Example: height 100, itemHeight 30, spacing 10 gives 110/40 = 2.75, so 2 whole
                // rows fit; count 1 shrinks the list to 30, count 0 to 0, and it returns to 100
                // once count reaches 2.
                float displaycount = (tallheight + spacing) / (itemHeight + spacing);
                int displaycount_i = (int)displaycount;

                if (count < displaycount_i)
                {
                    if (unadaptedHeight == null) unadaptedHeight = tallheight;
                    float dheight = Math.Max(0f, count * (itemHeight + spacing) - spacing);
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, dheight);
                }
                else if (unadaptedHeight != null)
                {
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, unadaptedHeight.Value);
                    unadaptedHeight = null;
                }
            }
            if (AdaptItemCell)
            {
                float itemheight = itemHeight + spacing;
                float tallheight = rectTransform.rect.height;
                float displaycount = (tallheight + spacing) / (itemHeight + spacing);
                int displaycount_i = (int)displaycount;
                // Snaps the height down to whole rows: 100 becomes 2 rows, 2*40-10 = 70, and a
                // later pass leaves 70 as it is.
                float dheight = (displaycount_i) * (itemHeight + spacing) - spacing;
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, dheight);
            }
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            // Any exception from UpdateSize ends the refresh with no rows changed.
            try
            {
                UpdateSize();
            }
            catch (Exception)
            {
                return;
            } 
            content.anchorMin = Vector2.zero;
            content.anchorMax = Vector2.zero;
            content.anchoredPosition = new Vector2(0, realDisplayoffset);

            int[] displayIndexs = GetAllDisplayIndexs();
            if (displayIndexs != null)
            {
                // Only indexes not already showing are built, so rows that stay on screen keep
                // their objects and fire no new display event.
                foreach (float index in displayIndexs)
                {
                    int i = (int)index;
                    if (!showingItems.ContainsKey(i))
                    {
                        ShowItemByIndex(i);
                    }
                }
            }
            // Keys are gathered first because HideItemByIndex removes from showingItems, which
            // cannot change while it is being enumerated.
            List<int> deleteList = new List<int>();
            foreach (var a in showingItems)
            {
                // displayIndexs is null when count <= 0. Every item still showing is then removed.
                if (displayIndexs == null || !displayIndexs.Contains(a.Key))
                {
                    deleteList.Add(a.Key);
                }
            }
            foreach (var a in deleteList)
            {
                HideItemByIndex(a);
            }
        }

        /// <summary>
        /// Hiding every row before UpdateUI rebuilds all visible rows, so OnItemDisplayEvent fires
        /// again and handlers rebind each one.
        /// </summary>
        public void RefushUI()
        {
            List<int> deleteList = new List<int>();
            foreach (var a in showingItems)
            {
                deleteList.Add(a.Key);
            }
            foreach (var a in deleteList)
            {
                HideItemByIndex(a);
            }
            UpdateUI();
        }


        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }

            set
            {
                currentIndex = value;
                ShowIndex(value);
            }
        }
        public void ShowIndex(int index)
        {
            currentIndex = index;
            Range<float> rang = getItemViewRangeByIndex(index);
            Debuger.Log("ShowIndex = " + index + "    " + rang.Min);
            // Starting this again while a previous animation runs stops that animation first.
            if (showIndexCoroutine != null) StopCoroutine(showIndexCoroutine);
            // Lets hasNext judge from where the animation will end rather than from the offset
            // partway through.
            showIndexTarget = rang.Min;
            // The callback sets displayoffset to the exact row start, dropping any rounding from
            // the fixed steps.
            showIndexCoroutine = StartCoroutine(ShowIndexAnimation(displayoffset, rang.Min, 0.3f, delegate
             {
                 displayoffset = rang.Min;
                 showIndexCoroutine = null;
             }));
        }

        System.Collections.IEnumerator ShowIndexAnimation(float starty, float endy, float dtime = 0.2f, System.Action callback = null)
        {
            // Steps every 0.03 s; the 0.3 s from ShowIndex gives 10 steps, so scrolling from 0 to
            // row 2 at 80 moves 8 per step, refreshing rows at each one.
            float updatetime = 0.03f;
            float times = dtime / updatetime;
            float ddex = (endy - starty) / times;

            float time = 0;
            while (time < dtime)
            {
                yield return new WaitForSeconds(updatetime);
                displayoffset += ddex;
                UpdateUI();
                time += updatetime;
            }

            if (callback != null) callback();
            // This last UpdateUI shows the rows for the snapped offset.
            UpdateUI();
        }

        public bool hasNext()
        {
            // Example: 20 rows, itemHeight 30, spacing 10, view 100. At offset 600 the last
            // visible unit is 699, 699/40 = 17.475 < 19, so more rows follow; at offset 680 it is
            // 779/40 = 19.475, so none.
            float offset = showIndexCoroutine != null ? showIndexTarget : displayoffset;
            float index = getItemIndexByOffset_viewspacing(offset + rectTransform.rect.height - 1);
            return index < count - 1;
        }

        public bool hasForward()
        {
            return currentIndex > 0;
        }

        /// <summary>
        /// Moves one row down and animates there; at the end it returns false and changes nothing.
        /// </summary>
        public bool Next()
        {
            if (hasNext())
            {
                currentIndex++;
                ShowIndex(currentIndex);
                return true;
            }
            return false;
        }

        public bool Forward()
        {
            if (hasForward())
            {
                currentIndex--;
                ShowIndex(currentIndex);
                return true;
            }
            return false;
        }

        public void Reset()
        {
            // Goes through the CurrentIndex setter, so it animates back to row 0.
            CurrentIndex = 0;
        }
    }
}
