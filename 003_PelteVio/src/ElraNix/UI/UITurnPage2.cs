using UnityEngine;

namespace ElraNix.UI
{
    /// <summary>
    /// The pager under a paged list (missing from the tree; written from its callers): Init gives it the number of
    /// pages and the page shown, and a page it turns to is loaded by its list (mVirtualListUI.loadData). It keeps the
    /// page count (m_nPagNum) and the selected page (mCurrentSelectPageNum, counted from 1); a subclass draws the
    /// buttons (SimpleTurnPage: previous and next).
    /// </summary>
    public class UITurnPage2 : MonoBehaviour
    {
        /// <summary>The list whose pages this pager turns; a list binds itself when it is shown.</summary>
        [SerializeField]
        protected UIInterface mVirtualListUI;

        protected int m_nPagNum;

        protected int mCurrentSelectPageNum = 1;

        public void SetVirtualListUI(UIInterface _list)
        {
            mVirtualListUI = _list;
        }

        /// <summary>The list has maxNum pages and shows page currentNum (counted from 0).</summary>
        public virtual void Init(int maxNum, int currentNum)
        {
            m_nPagNum = maxNum;
            mCurrentSelectPageNum = currentNum + 1;
        }
    }
}
