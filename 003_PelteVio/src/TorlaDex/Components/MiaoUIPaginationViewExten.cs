/*
 * Extends the pagination view with left and right buttons that step CurrentPageNumber one page at
 * a time within 0 to MaxPageNumber. A button is greyed and its raycasts blocked when it is clicked
 * at its limit. InitUI must run before any click, because it subscribes both buttons and caches
 * their child Image components.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components
{
    /// <summary>
    /// 扩展分页组件
    /// </summary>
    public class MiaoUIPaginationViewExten : GalbevelUIPaginationView
    {
        public GalbevelUIButton LeftButton;//向左滑动按钮
        public GalbevelUIButton RightButton;//向右滑动按钮
        public Color anInteractiveCol;//最后一页或者第一页的按钮颜色（灰色）
        public Color defaultCol;//正常滑动时候的按钮颜色（白色）
        private Image leftButtonImage;
        private Image rightButtonImage;
        public override void InitUI()
        {
            base.InitUI();
            // Both buttons share one handler. Each button also needs a CanvasGroup and a child
            // named Image.
            LeftButton.OnPointerClickEvent += ButtonClickEvent;
            RightButton.OnPointerClickEvent += ButtonClickEvent;
            //判断按钮
            leftButtonImage = LeftButton.transform.Find("Image").GetComponent<Image>();
            rightButtonImage = RightButton.transform.Find("Image").GetComponent<Image>();
        }

        /// <summary>
        /// Tells the buttons apart by sender. A button is greyed only when clicked while already at
        /// its limit, so stepping onto page 0 or MaxPageNumber leaves it enabled until that next
        /// click.
        /// </summary>
        private void ButtonClickEvent(object sender, EventArgs e)
        {

            if (sender == LeftButton)
            {
                if (CurrentPageNumber == 0)
                {
                    LeftButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    if (leftButtonImage != null)
                    {
                        leftButtonImage.color = anInteractiveCol;
                    }
                }
                else
                {
                    CurrentPageNumber--;
                }
            }
            if (sender == RightButton)
            {
                if (CurrentPageNumber == MaxPageNumber)
                {
                    RightButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    if (rightButtonImage != null)
                    {
                        rightButtonImage.color = anInteractiveCol;
                    }                   
                }
                else
                {
                    CurrentPageNumber++;
                }
            }
            // Any side away from its limit is re-enabled. For example, left greyed at page 0
            // recovers once right steps to page 1.
            if (CurrentPageNumber != 0)
            {
                LeftButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
                leftButtonImage.color = defaultCol;
            }
            if(CurrentPageNumber != MaxPageNumber)
            {
                RightButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
                rightButtonImage.color = defaultCol;
            }                  
        }

        public override void UpdateUI()
        {
            base.UpdateUI();          
        }
    }
}
