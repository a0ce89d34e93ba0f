/*
 * Drives a previous/next pager over a virtual list. Init sets the page count and the current page,
 * and each click moves one page, recolours and rewires both buttons, and asks the list to load the
 * new page. Internally pages count from 1, while Init and the list use 0-based numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

namespace ElraNix.UI
{
    public class SimpleTurnPage : UITurnPage2
    {
        [SerializeField]
        private Image mPreviousOuterImage;

        [SerializeField]
        private VectorImage mPreviousInnerImage;

        [SerializeField]
        private Image mNextOuterImage;

        [SerializeField]
        private VectorImage mNextInnerImage;

        [SerializeField]
        private Button mSimplePreviousButton;

        [SerializeField]
        private Button mSimpleNextButton;

        //选中状态Outer的颜色
        [SerializeField]
        private Color m_SelectOuterColor;

        //选中状态Inner的颜色
        [SerializeField]
        private Color m_SelectInnerColor;

        //非选中状态Outer的颜色
        [SerializeField]
        private Color m_UnSelectOuterColor;

        //非选中状态Inner的颜色
        [SerializeField]
        private Color m_UnSelectInnerColor;

        /// <summary>
        /// The pager shows page currentNum (counted from 0, as the lists count) of maxNum.
        /// </summary>
        public override void Init(int maxNum, int currentNum)
        {
            Debuger.Log("Button page 2 , Init() maxNum: " + maxNum);
            m_nPagNum = maxNum;
            // E.g. maxNum 5 with currentNum 0 gives page 1, with previous disabled and next
            // enabled; currentNum 4 gives page 5 with next disabled. maxNum 0 leaves both
            // disabled.
            mCurrentSelectPageNum = currentNum + 1;

            if (mCurrentSelectPageNum > 1) EnablePreviousButton(); else DisablePreviousButton();

			if (m_nPagNum > mCurrentSelectPageNum)
			{
				EnableNextButton();
			}
			else DisableNextButton();
        }

        /// <summary>
        /// A disabled button still receives clicks but has no listeners left, so nothing happens;
        /// only the colours show the state.
        /// </summary>
        private void DisablePreviousButton()
        {
            mPreviousOuterImage.color = m_UnSelectOuterColor;
            mPreviousInnerImage.color = m_UnSelectInnerColor;
            mSimplePreviousButton.onClick.RemoveAllListeners();
        }

        private void EnablePreviousButton()
        {
            mPreviousOuterImage.color = m_SelectOuterColor;
            mPreviousInnerImage.color = m_SelectInnerColor;
            // Listeners are cleared before adding, so repeated enabling never stacks handlers and
            // one click moves exactly one page.
            mSimplePreviousButton.onClick.RemoveAllListeners();
            mSimplePreviousButton.onClick.AddListener(OnClickSimplePreviousButton);
        }

        private void OnClickSimplePreviousButton()
        {

            // E.g. page 2 becomes 1: previous turns off, next turns on when there is more than one
            // page, and list page 0 is loaded.
            mCurrentSelectPageNum--;

            if (mCurrentSelectPageNum > 1)
            {
                EnablePreviousButton();
            }
            else
            {
                DisablePreviousButton();
            }

            if (mCurrentSelectPageNum < m_nPagNum)
            {
                EnableNextButton();
            }
            else
            {
                DisableNextButton();
            }

            LoadUIListData(mCurrentSelectPageNum);
        }

        private void DisableNextButton()
        {
            mNextOuterImage.color = m_UnSelectOuterColor;
            mNextInnerImage.color = m_UnSelectInnerColor;
            mSimpleNextButton.onClick.RemoveAllListeners();
        }

        private void EnableNextButton()
        {
            mNextOuterImage.color = m_SelectOuterColor;
            mNextInnerImage.color = m_SelectInnerColor;
            mSimpleNextButton.onClick.RemoveAllListeners();
            mSimpleNextButton.onClick.AddListener(OnClickSimpleNextButton);
        }

        private void OnClickSimpleNextButton()
        {
            // From page 4 of 5 this goes to 5, which disables next and loads list page 4; previous
            // is enabled because the page is now above 1.
            mCurrentSelectPageNum++;
            if (mCurrentSelectPageNum > 1)
            {
                EnablePreviousButton();
            }
            else
            {
                DisablePreviousButton();
            }

            if (mCurrentSelectPageNum < m_nPagNum)
            {
                EnableNextButton();
            }
            else
            {
                DisableNextButton();
            }

            LoadUIListData(mCurrentSelectPageNum);
        }

        /// <summary>
        /// Does nothing when no virtual list is attached, though the buttons have already been
        /// updated.
        /// </summary>
        private void LoadUIListData(int _page)
        {
            if (mVirtualListUI != null)
            {
                mVirtualListUI.loadData(_page - 1);   // the list counts its pages from 0
            }
        }
    }
}
