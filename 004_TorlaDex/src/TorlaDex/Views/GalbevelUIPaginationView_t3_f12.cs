/*
 * Drives a page bar of seven UI buttons: first, last, previous, next, and three number slots that
 * show up to three pages around the current page. InitUI wraps each button object in a
 * ButtonEffect, which fetches its Text, Image, Outline, LayoutElement and Button and handles hover
 * colours, then binds the four navigation buttons to CurrentPageNumber. UpdateUI enables or
 * disables those buttons from CurrentPageNumber and MaxPageNumber, then picks a layout by
 * MaxPageNumber that shows, sizes and labels the number slots. Number slots get their Button
 * disabled, so they only display pages and never navigate.
 */
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Views
{
    public class GalbevelUIPaginationView_t3_f12 : GalbevelUIPaginationView
    {
        [Header("View_t3_f12 ")]
        public GameObject page_start;
        public GameObject page_end;
        public GameObject page_last;
        public GameObject page_next;
        public GameObject page_current_l;
        public GameObject page_current_c;
        public GameObject page_current_r;

        /// <summary>
        /// Created in InitUI and null until then, which is why the layout methods and UpdateUI
        /// null-check each one before use.
        /// </summary>
        private ButtonEffect be_page_start;
        private ButtonEffect be_page_end;
        private ButtonEffect be_page_last;
        private ButtonEffect be_page_next;
        private ButtonEffect be_page_current_l;
        private ButtonEffect be_page_current_c;
        private ButtonEffect be_page_current_r;

        /// <summary>
        /// Per-button colour and size controller: keeps the text, outline and icon colours in step
        /// with hover, enabled and page-number states, and sets the preferred size used by the
        /// layout.
        /// </summary>
        private class ButtonEffect : GalbevelUIView
        {
            /// <summary>
            /// These hold default(Color), all channels zero, until init_colors runs from _Init, so
            /// no colour change before _Init shows the intended palette.
            /// </summary>
            Color col_green_74b10c;
            Color col_black_666666;
            Color col_gray_e6e6e6;

            void init_colors()
            {
                // Green serves as the hover and current-page highlight, 666666 as the normal text
                // and icon colour, and e6e6e6 as the normal outline colour.
                ColorUtility.TryParseHtmlString("#74b10c", out col_green_74b10c);
                ColorUtility.TryParseHtmlString("#666666", out col_black_666666);
                ColorUtility.TryParseHtmlString("#e6e6e6", out col_gray_e6e6e6);
            }

            public Button button;
            public LayoutElement layoutElement;
            public Text text;
            public Outline outline;
            public Image image;

            /// <summary>
            /// Nothing in this class sets isNumber back to false, so once a slot shows a page
            /// number its hover highlight stays off for good.
            /// </summary>
            bool isNumber;//用于标记显示的特别按钮文字为数字时的状态，避免与common的按钮显示效果重复
            bool isCurrentNumber;//用于标记显示的特别按钮文字为当前页时的状态，已经处于高亮的状态
            /// <summary>
            /// Starts true so hover works on navigation buttons until UpdateUI calls
            /// SetEnable(false) at the first or last page.
            /// </summary>
            bool isEnable = true;//用于标记是否可以点击，上一页按钮不可用时，重写显示效果

            /// <summary>
            /// 鼠标滑过的操作
            /// </summary>
            /// <param name="eventData"></param>
            public override void OnPointerEnter(PointerEventData eventData)
            {
                // The base handler runs first, so it still fires even when the early returns below
                // skip the colour change.
                base.OnPointerEnter(eventData);
                if (!isEnable)
                {
                    return;
                }
                //如果是页码，关闭鼠标滑过的操作。阻止user点击
                if (isNumber)
                {
                    return;
                }
                //如果是当前页，关闭鼠标滑过的操作。阻止user点击
                if (isNumber && isCurrentNumber)
                {
                    return;
                }
                // Only enabled buttons that have never shown a number get here, in practice the
                // four navigation buttons; each target is null-checked because _Init leaves it
                // null when the child or component is missing.
                if (null != text)
                {
                   
                    text.color = col_green_74b10c;
                }
                if (null != outline)
                {
                     outline.effectColor = col_green_74b10c;
                  
                }
                if (null != image)
                {
                    image.color = col_green_74b10c;
                   
                }
            }
            /// <summary>
            /// 鼠标离开的操作
            /// </summary>
            /// <param name="eventData"></param>
            public override void OnPointerExit(PointerEventData eventData)
            {
                base.OnPointerExit(eventData);
                // A disabled button is skipped because SetEnable(false) already restored its
                // default colours.
                if (!isEnable)
                {
                    return;
                }
                //如果是当前页，关闭鼠标滑过的操作。阻止user点击
                if (isNumber && isCurrentNumber)
                {
                    return;
                }
                // Non-current number slots also pass through here, which is harmless since these
                // are the same colours SetUIText_number gave them; the current slot returned above
                // and keeps its green text.
                if (null != text)
                {
                    text.color = col_black_666666;
                }
                if (null != outline)
                {
                    outline.effectColor = col_gray_e6e6e6;
                }
                if (null != image)
                {
                    image.color = col_black_666666;
                }
            }
            /// <summary>
            /// 初始化按钮效果，用于设置初始状态
            /// </summary>
            public void _Init()
            {
                // Colours are parsed first so the default colouring at the end of this method uses
                // real values.
                init_colors();
                // Transform.Find with a plain name looks only at direct children, so the objects
                // must be named exactly Text and Image; a missing child leaves the field null and
                // every later colour step skips it.
                Transform _text = transform.Find("Text");
                Transform _icon = transform.Find("Image");

                this.image = _icon == null ? null : _icon.GetComponent<Image>();
                this.text = _text == null ? null : _text.GetComponent<Text>();
                // Outline, LayoutElement and Button are read from the button object itself; button
                // must exist, because SetUIText_number and SetEnable use it without a null check.
                this.outline = GetComponent<Outline>();
                this.layoutElement = GetComponent<LayoutElement>();
                this.button = GetComponent<Button>();
                //在初始化的时候，给字体，描边、图标上色
                if (null != text)
                {
                    text.color = col_black_666666;
                }
                if (null != outline)
                {
                    outline.effectColor = col_gray_e6e6e6;
                }
                if (null != image)
                {
                    image.color = col_black_666666;
                }

            }

            /// <summary>
            /// Sets the preferred size the parent layout reads; does nothing when the object has no
            /// LayoutElement.
            /// </summary>
            public void SetUISize(float width, float height)
            {
                if (null != layoutElement)
                {

                    layoutElement.preferredHeight = height;
                    layoutElement.preferredWidth = width;
                }
            }

            /// <summary>
            /// 用于设置特别按钮，如数字,当前,这样的状态必须单独变化
            /// </summary>
            /// <param name="num"></param>
            /// <param name="iscurrent"></param>
            public void SetUIText_number(int num, bool iscurrent)
            {
                // Turns the slot into a display-only page label: the flags mute hover handling,
                // and the Button component is disabled so clicks are ignored.
                isNumber = true;
                isCurrentNumber = iscurrent;
                //禁用按钮操作
                button.enabled = false;
                string _num = num.ToString();
                if (null != text)
                {
                    text.text = _num;
                }
                // Width grows with digit count so the label fits, e.g. page 57 gives "57", length
                // 2, so 23 by 19; five or more digits match no case and keep the 19 by 19 size the
                // layout method set just before.
                switch (_num.Length)
                {
                    case 1:
                        SetUISize(19f, 19f);
                        break;
                    case 2:
                        SetUISize(23f, 19f);
                        break;
                    case 3:
                        SetUISize(28f, 19f);
                        break;
                    case 4:
                        SetUISize(36f, 19f);
                        break;
                }

                // iscurrent代表这个数字是否是当前显示的页码，如果是，底色不一样
                //设置当前页的特别显示效果
                if (iscurrent)
                {
                    // The current page gets green text, no outline, and the normal icon colour.
                    if (null != text)
                    {
                        text.color = col_green_74b10c;
                    }
                    if (null != outline)
                    {
                        outline.effectColor = Color.clear;
                    }
                    if (null != image)
                    {
                        image.color = col_black_666666;
                    }
                }
                else//如果不是当前页
                {
                    if (null != text)
                    {
                        text.color = col_black_666666;
                    }
                    if (null != outline)
                    {
                        outline.effectColor = col_gray_e6e6e6;
                    }
                    if (null != image)
                    {
                        image.color = col_black_666666;
                    }
                }
            }

            /// <summary>
            /// 设置按钮允许点击以及非点击的显示效果
            /// </summary>
            /// <param name="enable"></param>
            public void SetEnable(bool enable)
            {
                // Re-enabling only restores clicks and hover; the colours stay as they are until
                // the next hover or call.
                isEnable = enable;//用于标记是否可以点击
                // Disabling resets to default colours, so a hover highlight applied just before
                // the button turned off does not stay on.
                if (!enable)
                {
                    if (null != text)
                    {
                        text.color = col_black_666666;
                    }
                    if (null != outline)
                    {
                        outline.effectColor = col_gray_e6e6e6;
                    }
                    if (null != image)
                    {
                        image.color = col_black_666666;
                    }
                }
                // Unity's Button ignores clicks while its component is disabled; this must follow
                // _Init, which assigns button.
                button.enabled = enable;
            }
        }

        public override void InitUI()
        {
             // The steps run in this order: wrap, then _Init, then add listeners, because _Init is
             // what assigns each button field the listeners use.
             be_page_start = page_start.GetOrAddComponent<ButtonEffect>();
            be_page_end = page_end.GetOrAddComponent<ButtonEffect>();
            be_page_last = page_last.GetOrAddComponent<ButtonEffect>();
            be_page_next = page_next.GetOrAddComponent<ButtonEffect>();
            be_page_current_l = page_current_l.GetOrAddComponent<ButtonEffect>();
            be_page_current_c = page_current_c.GetOrAddComponent<ButtonEffect>();
            be_page_current_r = page_current_r.GetOrAddComponent<ButtonEffect>();

            be_page_start._Init();
            be_page_end._Init();
            be_page_last._Init();
            be_page_next._Init();
            be_page_current_l._Init();
            be_page_current_c._Init();
            be_page_current_r._Init();
      
            // The listeners do not clamp the page number; staying in range relies on UpdateUI
            // disabling first, previous, next and last at the ends. Number slots get no listener.
            be_page_start.button.onClick.AddListener(() => {
                //当按下第一页按钮，跳转到第一页
                CurrentPageNumber = 1;
            });
            be_page_end.button.onClick.AddListener(() => {
                //当按下最后页按钮，跳转到最后一页
                CurrentPageNumber = MaxPageNumber;
            });
            be_page_last.button.onClick.AddListener(() => {
                //当按下前一页按钮，跳转到当前页的前一页
                CurrentPageNumber--;
            });
            be_page_next.button.onClick.AddListener(() => {
                //当按下后一页按钮，跳转到当前页的后一页
                CurrentPageNumber++;
            });
          

            // The view starts on page 1 and is drawn once here.
            CurrentPageNumber = 1;
            UpdateUI();
        }
        /// <summary>
        /// 设置页码显示方式
        /// </summary>

        void SetMax_1()
        {
            // Single-page layout: only the centre slot shows, labelled 1 and marked current.
            page_start.SetActive(true);
            page_end.SetActive(true);
            page_last.SetActive(true);
            page_next.SetActive(true);
            page_current_c.SetActive(true);
            page_current_l.SetActive(false);
            page_current_r.SetActive(false);

            if (null != be_page_start)
            {
                // In every layout the first and last buttons are 30 wide and the arrows and number
                // slots 19 by 19.
                be_page_start.SetUISize(30, 19f);
            }
            if (null != be_page_end)
            {
                be_page_end.SetUISize(30, 19f);
            }
            if (null != be_page_last)
            {
                be_page_last.SetUISize(19f, 19f);
            }
            if (null != be_page_next)
            {
                be_page_next.SetUISize(19f, 19f);
            }
            if (null != be_page_current_l)
            {
                be_page_current_l.SetUISize(19f, 19f);
            }
            if (null != be_page_current_c)
            {
                be_page_current_c.SetUISize(19f, 19f);
            }
            if (null != be_page_current_r)
            {
                be_page_current_r.SetUISize(19f, 19f);
            }
            // The hidden side slots still get labels 0 and 2, which also sets their number flags
            // and disables their Buttons.
            if (null != be_page_current_l)
            {
                be_page_current_l.SetUIText_number(0, false);
            }
            if (null != be_page_current_c)
            {
                be_page_current_c.SetUIText_number(1, true);
            }
            if (null != be_page_current_r)
            {
                be_page_current_r.SetUIText_number(2, false);
            }
        }
        /// <summary>
        /// Two-page layout: the left and centre slots show pages 1 and 2 and the right slot is
        /// hidden; num picks which one is current.
        /// </summary>
        void SetMax_2(int num)
        {
            page_start.SetActive(true);
            page_end.SetActive(true);
            page_last.SetActive(true);
            page_next.SetActive(true);
            page_current_c.SetActive(true);
            page_current_l.SetActive(true);
            page_current_r.SetActive(false);

            if (null != be_page_start)
            {
                be_page_start.SetUISize(30f, 19f);
            }
            if (null != be_page_end)
            {
                be_page_end.SetUISize(30f, 19f);
            }
            if (null != be_page_last)
            {
                be_page_last.SetUISize(19f, 19f);
            }
            if (null != be_page_next)
            {
                be_page_next.SetUISize(19f, 19f);
            }
            if (null != be_page_current_l)
            {
                be_page_current_l.SetUISize(19f, 19f);
            }
            if (null != be_page_current_c)
            {
                be_page_current_c.SetUISize(19f, 19f);
            }
            if (null != be_page_current_r)
            {
                be_page_current_r.SetUISize(19f, 19f);
            }
            // Only 1 and 2 are handled; any other num matches no case and leaves the labels from
            // the previous call.
            switch (num)
            {
                case 1:
                    if (null != be_page_current_l)
                    {
                        be_page_current_l.SetUIText_number(1, true);
                    }
                    if (null != be_page_current_c)
                    {
                        be_page_current_c.SetUIText_number(2, false);
                    }
                    if (null != be_page_current_r)
                    {
                        be_page_current_r.SetUIText_number(3, false);
                    }
                    break;
                case 2:
                    if (null != be_page_current_l)
                    {
                        be_page_current_l.SetUIText_number(1, false);
                    }
                    if (null != be_page_current_c)
                    {
                        be_page_current_c.SetUIText_number(2, true);
                    }
                    if (null != be_page_current_r)
                    {
                        be_page_current_r.SetUIText_number(3, false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Three-page layout: all slots show pages 1, 2 and 3, with the slot at num highlighted;
        /// other values of num leave the labels unchanged.
        /// </summary>
        void SetMax_3(int num)
        {
            page_start.SetActive(true);
            page_end.SetActive(true);
            page_last.SetActive(true);
            page_next.SetActive(true);
            page_current_c.SetActive(true);
            page_current_l.SetActive(true);
            page_current_r.SetActive(true);

            if (null != be_page_start)
            {
                be_page_start.SetUISize(30f, 19f);
            }
            if (null != be_page_end)
            {
                be_page_end.SetUISize(30f, 19f);
            }
            if (null != be_page_last)
            {
                be_page_last.SetUISize(19f, 19f);
            }
            if (null != be_page_next)
            {
                be_page_next.SetUISize(19f, 19f);
            }
            if (null != be_page_current_l)
            {
                be_page_current_l.SetUISize(19f, 19f);
            }
            if (null != be_page_current_c)
            {
                be_page_current_c.SetUISize(19f, 19f);
            }
            if (null != be_page_current_r)
            {
                be_page_current_r.SetUISize(19f, 19f);
            }
            switch (num)
            {
                case 1:
                    if (null != be_page_current_l)
                    {
                        be_page_current_l.SetUIText_number(1, true);
                    }
                    if (null != be_page_current_c)
                    {
                        be_page_current_c.SetUIText_number(2, false);
                    }
                    if (null != be_page_current_r)
                    {
                        be_page_current_r.SetUIText_number(3, false);
                    }
                    break;
                case 2:
                    if (null != be_page_current_l)
                    {
                        be_page_current_l.SetUIText_number(1, false);
                    }
                    if (null != be_page_current_c)
                    {
                        be_page_current_c.SetUIText_number(2, true);
                    }
                    if (null != be_page_current_r)
                    {
                        be_page_current_r.SetUIText_number(3, false);
                    }
                    break;
                case 3:
                    if (null != be_page_current_l)
                    {
                        be_page_current_l.SetUIText_number(1, false);
                    }
                    if (null != be_page_current_c)
                    {
                        be_page_current_c.SetUIText_number(2, false);
                    }
                    if (null != be_page_current_r)
                    {
                        be_page_current_r.SetUIText_number(3, true);
                    }
                    break;
            }
        }
        /// <summary>
        /// Used for every MaxPageNumber other than 1 to 3, showing a three-page window that slides
        /// with num and pins to the ends.
        /// </summary>
        void SetMax_n(int num)
        {
            page_start.SetActive(true);
            page_end.SetActive(true);
            page_last.SetActive(true);
            page_next.SetActive(true);
            page_current_c.SetActive(true);
            page_current_l.SetActive(true);
            page_current_r.SetActive(true);

            if (null != be_page_start)
            {
                be_page_start.SetUISize(30f, 19f);
            }
            if (null != be_page_end)
            {
                be_page_end.SetUISize(30f, 19f);
            }
            if (null != be_page_last)
            {
                be_page_last.SetUISize(19f, 19f);
            }
            if (null != be_page_next)
            {
                be_page_next.SetUISize(19f, 19f);
            }
            if (null != be_page_current_l)
            {
                be_page_current_l.SetUISize(19f, 19f);
            }
            if (null != be_page_current_c)
            {
                be_page_current_c.SetUISize(19f, 19f);
            }
            if (null != be_page_current_r)
            {
                be_page_current_r.SetUISize(19f, 19f);
            }
            //中间页
            if (num > 1 && num < MaxPageNumber)
            {
                // Middle page: the window is centred on num, e.g. num 5 of 10 gives 4, 5, 6 with
                // the centre highlighted.
                if (null != be_page_current_l)
                {
                    be_page_current_l.SetUIText_number(num - 1, false);
                }
                if (null != be_page_current_c)
                {
                    be_page_current_c.SetUIText_number(num, true);
                }
                if (null != be_page_current_r)
                {
                    be_page_current_r.SetUIText_number(num + 1, false);
                }
            }
            //第一页
            if (num == 1)
            {
                // First page: the window is 1, 2, 3 with the left slot highlighted, so the window
                // never starts below 1.
                if (null != be_page_current_l)
                {
                    be_page_current_l.SetUIText_number(1, true);
                }
                if (null != be_page_current_c)
                {
                    be_page_current_c.SetUIText_number(2, false);
                }
                if (null != be_page_current_r)
                {
                    be_page_current_r.SetUIText_number(3, false);
                }
            }
            //最后一页
            if (num == MaxPageNumber)
            {
                // Last page: the window ends at the last page, e.g. MaxPageNumber 10 gives 8, 9,
                // 10 with the right slot highlighted; a num outside 1 to MaxPageNumber matches no
                // branch and leaves the previous labels.
                if (null != be_page_current_l)
                {
                    be_page_current_l.SetUIText_number(MaxPageNumber - 2, false);
                }
                if (null != be_page_current_c)
                {
                    be_page_current_c.SetUIText_number(MaxPageNumber - 1, false);
                }
                if (null != be_page_current_r)
                {
                    be_page_current_r.SetUIText_number(MaxPageNumber, true);
                }
            }
        }

        public override void UpdateUI()
        {

            //根据当前页，总页数的比较结果，规定那些按钮状态可以点击
            if (be_page_start != null)
            {
              
               // All four navigation buttons are enabled first so a button disabled on an earlier
               // call comes back once the page moves off the edge.
               be_page_start.SetEnable(true);
            }
            if (be_page_last != null)
            {
              
                    be_page_last.SetEnable(true);
            }
            if (be_page_end != null)
            {
                be_page_end.SetEnable(true);
            }
            if (be_page_next != null)
            {
                be_page_next.SetEnable(true);
            }
            // Both checks can hold at once, e.g. with MaxPageNumber 1 and page 1 all four
            // navigation buttons end up disabled.
            if (CurrentPageNumber <= 1)
            {
                if (be_page_start != null)
                {
                    be_page_start.SetEnable(false);
                }
                if (be_page_last != null)
                {
                    be_page_last.SetEnable(false);
                }
            }
            if (CurrentPageNumber >= MaxPageNumber)
            {
                if (be_page_end != null)
                {
                    be_page_end.SetEnable(false);
                }
                if (be_page_next != null)
                {
                    be_page_next.SetEnable(false);
                }
            }
            //根据当前的页数选择页码的显示方式，需要重新计算位置
            switch (MaxPageNumber)
            {
                // MaxPageNumber picks the layout; any value other than 1, 2 or 3, including 0 or
                // less, goes to SetMax_n.
                case 1:
                    SetMax_1();
                    break;
                case 2:
                    SetMax_2(CurrentPageNumber);
                    break;
                case 3:
                    SetMax_3(CurrentPageNumber);
                    break;
                default:
                    SetMax_n(CurrentPageNumber);
                    break;

            }

        }
    }







}
