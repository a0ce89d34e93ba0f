/*
 * Drives a row of nine page buttons around a current page number that sits between minPageNumber
 * and maxPageNumber. UpdateUI hides every button, then shows the centre one and up to four on each
 * side: the end page, an ellipsis and the two nearest neighbours, chosen by the distance to each
 * end. A change of the current page through the property redraws and raises
 * OnCurrentPageNumberChangedEvent, and button clicks change the page through that property. Each
 * numeric label is shown one higher than the page it stands for.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUIPaginationView")]
    public class GalbevelUIPaginationView : GalbevelUIView
    {
        /// <summary>
        /// The buttons run from left to right: first page, left ellipsis, two before, one before,
        /// current, one after, two after, right ellipsis, last page. All nine must be assigned,
        /// because InitUI and UpdateUI use them directly.
        /// </summary>
        public GalbevelUIButton button_ll, button_l_, button_l2, button_l1, button_c, button_r1, button_r2, button_r_, button_rr;


        public int maxPageNumber;
        public int minPageNumber;
        private int currentPageNumber;

        public event EventHandler OnCurrentPageNumberChangedEvent;
        public static GalbevelUIPaginationView CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIPaginationView>(parent, them);
        }
        public void OnCurrentPageNumberChanged()
        {
            if (OnCurrentPageNumberChangedEvent != null)
            {
                OnCurrentPageNumberChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Setting either bound redraws, but CurrentPageNumber is not moved into the new range.
        /// </summary>
        public int MaxPageNumber { get => maxPageNumber; set { maxPageNumber = value; this.UpdateUI(); } }
        public int MinPageNumber { get => minPageNumber; set { minPageNumber = value; this.UpdateUI(); } }
        public int CurrentPageNumber
        {
            get => currentPageNumber;
            set
            {
                // Writing the same value neither redraws nor raises the event; when the value does
                // change, the event fires after the redraw.
                if (currentPageNumber != value)
                {
                    currentPageNumber = value;
                    this.UpdateUI();
                    OnCurrentPageNumberChanged();
                }
            }
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            button_ll.Vanish();
            button_l_.Vanish();
            button_l2.Vanish();
            button_l1.Vanish();
            button_c.Vanish();
            button_r1.Vanish();
            button_r2.Vanish();
            button_r_.Vanish();
            button_rr.Vanish();


            // These are the distances in pages to each end. Example: min 0, current 5 and max 6
            // give num_l 5 and num_r 1.
            int num_l = this.CurrentPageNumber - this.minPageNumber;
            int num_r = this.maxPageNumber - this.CurrentPageNumber;

            this.button_c.Text = "" + CurrentPageNumber;
            this.button_c.Show();


            // Only the centre button remains when the current page is below the minimum and at or
            // past the maximum, which needs maxPageNumber below minPageNumber.
            if (num_l < 0 && num_r <= 0)
            {
                return;
            }
            // Up to three pages on the left are all shown as numbers. With exactly three,
            // button_ll holds minPageNumber, which equals current − 3, so the run stays
            // contiguous. Example: min 0 and current 3 show 0, 1, 2 before 3.
            if (num_l > 0 && num_l <= 3)
            {
                if (num_l == 1)
                {
                    button_l1.Text = "" + (CurrentPageNumber - 1);
                    button_l1.Show();
                }
                if (num_l == 2)
                {
                    button_l2.Text = "" + (CurrentPageNumber - 2);
                    button_l2.Show();
                    button_l1.Text = "" + (CurrentPageNumber - 1);
                    button_l1.Show();
                }
                if (num_l == 3)
                {
                    button_ll.Text = "" + minPageNumber;
                    button_ll.Show();
                    button_l2.Text = "" + (CurrentPageNumber - 2);
                    button_l2.Show();
                    button_l1.Text = "" + (CurrentPageNumber - 1);
                    button_l1.Show();
                }
            }
            // With more than three pages on the left, the first page, an ellipsis and the two
            // nearest pages are shown. Example: min 0 and current 5 show 0, ..., 3, 4.
            if (num_l > 0 && num_l > 3)
            {
                button_ll.Text = "" + minPageNumber;
                button_ll.Show();
                button_l_.Text = "...";
                button_l_.Show();
                button_l2.Text = "" + (CurrentPageNumber - 2);
                button_l2.Show();
                button_l1.Text = "" + (CurrentPageNumber - 1);
                button_l1.Show();
            }


            // This mirrors the left side for the pages after the current one.
            if (num_r > 0 && num_r <= 3)
            {
                if (num_r == 1)
                {
                    button_r1.Text = "" + (CurrentPageNumber + 1);
                    button_r1.Show();
                }
                if (num_r == 2)
                {
                    button_r2.Text = "" + (CurrentPageNumber + 2);
                    button_r2.Show();
                    button_r1.Text = "" + (CurrentPageNumber + 1);
                    button_r1.Show();
                }
                if (num_r == 3)
                {
                    button_rr.Text = "" + maxPageNumber;
                    button_rr.Show();
                    button_r2.Text = "" + (CurrentPageNumber + 2);
                    button_r2.Show();
                    button_r1.Text = "" + (CurrentPageNumber + 1);
                    button_r1.Show();
                }
            }
            if (num_r > 0 && num_r > 3)
            {
                button_rr.Text = "" + maxPageNumber;
                button_rr.Show();
                button_r_.Text = "...";
                button_r_.Show();
                button_r2.Text = "" + (CurrentPageNumber + 2);
                button_r2.Show();
                button_r1.Text = "" + (CurrentPageNumber + 1);
                button_r1.Show();
            }
            // Every label that parses as a number is raised by one, while the "..." labels fail to
            // parse and stay. Example: min 0, current 5 and max 6 set the labels 0 ... 3 4 5 6,
            // which display as 1 ... 4 5 6 7.
            int temp;//这代码很垃圾
            if (int.TryParse(button_ll.Text, out temp))
            {
                button_ll.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_l_.Text, out temp))
            {
                button_l_.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_l2.Text, out temp))
            {
                button_l2.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_l1.Text, out temp))
            {
                button_l1.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_c.Text, out temp))
            {
                button_c.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_r1.Text, out temp))
            {
                button_r1.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_r2.Text, out temp))
            {
                button_r2.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_r_.Text, out temp))
            {
                button_r_.Text = (temp + 1) + "";
            }

            if (int.TryParse(button_rr.Text, out temp))
            {
                button_rr.Text = (temp + 1) + "";
            }


        }

        /// <summary>
        /// All nine buttons share one click handler. Setting the Min and Max bounds redraws each
        /// time, but setting CurrentPageNumber to 0 while it already holds 0 neither redraws nor
        /// raises the event.
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
            this.button_ll.OnPointerClickEvent += Button_Click;
            this.button_l_.OnPointerClickEvent += Button_Click;
            this.button_l2.OnPointerClickEvent += Button_Click;
            this.button_l1.OnPointerClickEvent += Button_Click;

            this.button_c.OnPointerClickEvent += Button_Click;

            this.button_r1.OnPointerClickEvent += Button_Click;
            this.button_r2.OnPointerClickEvent += Button_Click;
            this.button_r_.OnPointerClickEvent += Button_Click;
            this.button_rr.OnPointerClickEvent += Button_Click;

            this.MinPageNumber = 0;
            this.MaxPageNumber = 0;
            this.CurrentPageNumber = 0;

            // If a GridLayoutGroup lays out the view, its cells are set to 30 units wide and keep
            // their height.
            GridLayoutGroup temp;
            temp = this.GetComponent<GridLayoutGroup>();
            if (temp != null)
            {
                Vector2 tempv2 = temp.cellSize;
                tempv2.x = 30;
                temp.cellSize = tempv2;
            }
            this.UpdateUI();


        }

        /// <summary>
        /// The sender is compared against each button; the centre and both ellipsis buttons match
        /// no branch and leave the page unchanged. The steps are not clamped, but l2, l1, r1 and r2
        /// are shown only when their target page lies within the range.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            GalbevelUIButton temp = sender as GalbevelUIButton;
            if (temp == this.button_ll)
            {
                this.CurrentPageNumber = this.minPageNumber;
            }
            if (temp == this.button_rr)
            {
                this.CurrentPageNumber = this.maxPageNumber;
            }
            if (temp == this.button_l2)
            {
                this.CurrentPageNumber = this.CurrentPageNumber - 2;
            }
            if (temp == this.button_l1)
            {
                this.CurrentPageNumber = this.CurrentPageNumber - 1;
            }
            if (temp == this.button_r2)
            {
                this.CurrentPageNumber = this.CurrentPageNumber + 2;
            }
            if (temp == this.button_r1)
            {
                this.CurrentPageNumber = this.CurrentPageNumber + 1;
            }
            // The setter already redraws on a change; this call also redraws when the click left
            // the page as it was.
            this.UpdateUI();
        }
        public override void RefushUI()
        {
            base.RefushUI();

        }

    }
}
