/*
 * Base scroller cell that keeps the entry passed to SetData, so subclasses can read it later in
 * their click handlers.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace ElraNix.ImageList
{
    public class BaseImageView : EnhancedScrollerCellView
    {
        protected BaseImageData data;

        public virtual void SetData(BaseImageData _data)
        {
            data = _data;
        }
    }
}
