using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix.PageNumberList
{
    /// <summary>
    /// This class represents the view for each cell. It derives from
    /// EnhancedScrollerCellView and will display the cell data.
    /// </summary>
    public class PageNumberView : EnhancedScrollerCellView
    {
        /// <summary>
        /// Base cell for the page-number scroller. Subclasses fill themselves from their matching
        /// NumberData, and the base does nothing.
        /// </summary>
        public virtual void setData(NumberData _data)
        {
               
        }
    }

    /// <summary>
    /// 自适应PageNumberView
    /// </summary>
    public class AdaptivePageNumberView:PageNumberView
    {
        public bool isSelected = false;
        public Text numberText;
        public override void setData(NumberData _data)
        {
            // Other data types are ignored, so the text keeps its previous value.
            if (_data is AdaptiveNumberData)
            {
                AdaptiveNumberData data = _data as AdaptiveNumberData;
                numberText.text = data.number.ToString();
            }
        }
    }

    /// <summary>
    /// 跳转到输入框
    /// </summary> 
    public class JumpToNumberView : PageNumberView
    {
        /// <summary>
        /// Arrow, more and jump cells hold no data and ignore whatever they are given.
        /// </summary>
        public override void setData(NumberData _data)
        {
        }
    }

    /// <summary>
    /// 左箭头
    /// </summary>
    public class LeftArrowView : PageNumberView
    {
        public override void setData(NumberData _data)
        {
        }
    }

    /// <summary>
    /// 更多页数
    /// </summary>
    public class MoreNumberView : PageNumberView
    {
        public override void setData(NumberData _data)
        {
        }
    }

    /// <summary>
    /// 右箭头
    /// </summary>
    public class RightArrowView : PageNumberView
    {
        public override void setData(NumberData _data)
        {
        }
    }
}
