/*
 * Drives a pagination bar made of first, previous, next and last buttons plus a three-slot window
 * of page numbers. InitUI wraps each of the seven GameObjects in a ButtonEffect helper, hooks the
 * four navigation buttons to CurrentPageNumber, starts on page 1 and draws once. UpdateUI enables
 * or disables the navigation buttons at either end, then picks a layout by MaxPageNumber that
 * shows the needed number slots, labels them and highlights the current page. ButtonEffect holds
 * each button's colours, size and hover tint. Number slots act only as labels, since their Button
 * component is switched off.
 */
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Views
{
    public class GalbevelUIPaginationView_t3_f14 : GalbevelUIPaginationView
    {
        [Header("View_t3_f14 ")]
        public GameObject page_start;
        public GameObject page_end;
        public GameObject page_last;
        public GameObject page_next;
        public GameObject page_current_l;
        public GameObject page_current_c;
        public GameObject page_current_r;
        /// <summary>
        /// Helpers paired one-to-one with the GameObjects above. They stay null until InitUI runs,
        /// which is why UpdateUI and the layout methods check each one before use.
        /// </summary>
        ButtonEffect be_page_start;
        ButtonEffect be_page_end;
        ButtonEffect be_page_last;
        ButtonEffect be_page_next;
        ButtonEffect be_page_current_l;
        ButtonEffect be_page_current_c;
        ButtonEffect be_page_current_r;
        /// <summary>
        /// Must run before the bar is usable: it creates the helpers, reads their child components
        /// and wires the click handlers.
        /// </summary>
        public override void InitUI()
        {
            be_page_start = page_start.GetOrAddComponent<ButtonEffect>();
            be_page_end = page_end.GetOrAddComponent<ButtonEffect>();
            be_page_last = page_last.GetOrAddComponent<ButtonEffect>();
            be_page_next = page_next.GetOrAddComponent<ButtonEffect>();

            be_page_current_l = page_current_l.GetOrAddComponent<ButtonEffect>();
            be_page_current_c = page_current_c.GetOrAddComponent<ButtonEffect>();
            be_page_current_r = page_current_r.GetOrAddComponent<ButtonEffect>();

            // _Init has to come before the AddListener calls below, because it is what assigns
            // each helper's button field.
            be_page_start._Init();
            be_page_end._Init();
            be_page_last._Init();
            be_page_next._Init();

            be_page_current_l._Init();
            be_page_current_c._Init();
            be_page_current_r._Init();

            // Each handler only assigns CurrentPageNumber and calls nothing else in this class.
            be_page_start.button.onClick.AddListener(()=>
            {
                CurrentPageNumber = 1;
            });
            be_page_end.button.onClick.AddListener(() =>
            {
                CurrentPageNumber = MaxPageNumber;
            });
            // Steps back one page. UpdateUI disables this button on page 1 or below, so clicking
            // it cannot take the count lower than that.
            be_page_last.button.onClick.AddListener(() =>
            {
                CurrentPageNumber--;
            });
            // Steps forward one page. UpdateUI disables this button once CurrentPageNumber reaches
            // MaxPageNumber.
            be_page_next.button.onClick.AddListener(() =>
            {
                CurrentPageNumber++;
            });

            // Starts on the first page and draws right away, so the enabled states and labels
            // match before any click.
            CurrentPageNumber = 1;
            UpdateUI();
        }


        /// <summary>
        /// Layout for a single page: only the centre slot is shown, labelled 1 and highlighted. The
        /// hidden side slots are still given labels.
        /// </summary>
        void SetMax_1()
        {
            page_start.SetActive(true);
            page_end.SetActive(true);
            page_last.SetActive(true);
            page_next.SetActive(true);

            page_current_c.SetActive(true);
            page_current_l.SetActive(false);
            page_current_r.SetActive(false);


            // The GameObjects are used without checks while the helpers are checked, so these
            // layout methods still toggle visibility when UpdateUI runs before InitUI.
            if (null != be_page_start) { be_page_start.SetUISize(43, 27); };
            if (null != be_page_end) { be_page_end.SetUISize(43, 27); };
            if (null != be_page_last) { be_page_last.SetUISize(27, 27); };
            if (null != be_page_next) { be_page_next.SetUISize(27, 27); };

            if (null != be_page_current_l) { be_page_current_l.SetUISize(27, 27); };
            if (null != be_page_current_c) { be_page_current_c.SetUISize(27, 27); };
            if (null != be_page_current_r) { be_page_current_r.SetUISize(27, 27); };


            // Each SetUIText_number call below resizes its slot by digit count, overriding the 27
            // by 27 size set just above.
            if (null != be_page_current_l) { be_page_current_l.SetUIText_number(0, false); };
            if (null != be_page_current_c) { be_page_current_c.SetUIText_number(1, true); };
            if (null != be_page_current_r) { be_page_current_r.SetUIText_number(2, false); };
        }


        /// <summary>
        /// Layout for two pages: the left and centre slots show pages 1 and 2, and the right slot
        /// is hidden.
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


            if (null != be_page_start) { be_page_start.SetUISize(43, 27); };
            if (null != be_page_end) { be_page_end.SetUISize(43, 27); };
            if (null != be_page_last) { be_page_last.SetUISize(27, 27); };
            if (null != be_page_next) { be_page_next.SetUISize(27, 27); };

            if (null != be_page_current_l) { be_page_current_l.SetUISize(27, 27); };
            if (null != be_page_current_c) { be_page_current_c.SetUISize(27, 27); };
            if (null != be_page_current_r) { be_page_current_r.SetUISize(27, 27); };


            // Any num other than 1 or 2 matches no case, so the slots keep whatever labels and
            // highlight they had before.
            switch (num)
            {
                case 1:
                    if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, true); };
                    if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, false); };
                    if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, false); };
                    break;
                case 2:
                    if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, false); };
                    if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, true); };
                    if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, false); };
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Layout for three pages: all three slots show pages 1 to 3, and num picks which one is
        /// highlighted.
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


            if (null != be_page_start) { be_page_start.SetUISize(43, 27); };
            if (null != be_page_end) { be_page_end.SetUISize(43, 27); };
            if (null != be_page_last) { be_page_last.SetUISize(27, 27); };
            if (null != be_page_next) { be_page_next.SetUISize(27, 27); };

            if (null != be_page_current_l) { be_page_current_l.SetUISize(27, 27); };
            if (null != be_page_current_c) { be_page_current_c.SetUISize(27, 27); };
            if (null != be_page_current_r) { be_page_current_r.SetUISize(27, 27); };


            // A num outside 1 to 3 leaves the labels from the previous call unchanged.
            switch (num)
            {
                case 1:
                    if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, true); };
                    if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, false); };
                    if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, false); };
                    break;
                case 2:
                    if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, false); };
                    if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, true); };
                    if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, false); };
                    break;
                case 3:
                    if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, false); };
                    if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, false); };
                    if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, true); };
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Layout for four or more pages: the three slots form a sliding window. For example, with
        /// MaxPageNumber 10, num 5 shows 4, 5, 6 with 5 highlighted, num 1 shows 1, 2, 3 and num 10
        /// shows 8, 9, 10.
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


            if (null != be_page_start) { be_page_start.SetUISize(43, 27); };
            if (null != be_page_end) { be_page_end.SetUISize(43, 27); };
            if (null != be_page_last) { be_page_last.SetUISize(27, 27); };
            if (null != be_page_next) { be_page_next.SetUISize(27, 27); };

            if (null != be_page_current_l) { be_page_current_l.SetUISize(27, 27); };
            if (null != be_page_current_c) { be_page_current_c.SetUISize(27, 27); };
            if (null != be_page_current_r) { be_page_current_r.SetUISize(27, 27); };

            // Inner page: the current page sits in the centre with one neighbour on each side.
            if (num > 1 && num < MaxPageNumber)
            {
                if (null != be_page_current_l) { be_page_current_l.SetUIText_number(num - 1, false); };
                if (null != be_page_current_c) { be_page_current_c.SetUIText_number(num, true); };
                if (null != be_page_current_r) { be_page_current_r.SetUIText_number(num + 1, false); };
            }

            // First page: the window cannot start below 1, so it shows 1 to 3 and highlights the
            // left slot.
            if (num == 1)
            {
                if (null != be_page_current_l) { be_page_current_l.SetUIText_number(1, true); };
                if (null != be_page_current_c) { be_page_current_c.SetUIText_number(2, false); };
                if (null != be_page_current_r) { be_page_current_r.SetUIText_number(3, false); };
            }

            // Last page: the window ends at MaxPageNumber, so the highlight moves to the right
            // slot. A num below 1 or above MaxPageNumber matches none of these branches and leaves
            // the labels as they were.
            if (num == MaxPageNumber)
            {
                if (null != be_page_current_l) { be_page_current_l.SetUIText_number(MaxPageNumber - 2, false); };
                if (null != be_page_current_c) { be_page_current_c.SetUIText_number(MaxPageNumber - 1, false); };
                if (null != be_page_current_r) { be_page_current_r.SetUIText_number(MaxPageNumber, true); };
            }
        }

        /// <summary>
        /// Recomputes the navigation button states and the number window from CurrentPageNumber and
        /// MaxPageNumber.
        /// </summary>
        public override void UpdateUI()
        {
            // All four navigation buttons are enabled first, so a button disabled on an earlier
            // page comes back once the page moves away from that end.
            if (be_page_start != null)
            {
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

            // At page 1 or below there is nothing before, so first and previous are turned off.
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


            // At or past the last page, last and next are turned off. With MaxPageNumber 1 both
            // blocks fire, so all four buttons end up disabled.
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


            // A MaxPageNumber of 0 or below also falls through to the default SetMax_n branch.
            switch (MaxPageNumber)
            {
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


        /// <summary>
        /// Per-button helper that finds the label, icon, outline and layout size of one GameObject
        /// and applies the bar's colour scheme for the normal, hover, current and disabled states.
        /// </summary>
        private class ButtonEffect : GalbevelUIView
        {
            /// <summary>
            /// Green marks hover and the current page; dark grey is the resting text and icon
            /// colour; light grey is the resting outline.
            /// </summary>
            Color col_green_74b10c;
            Color col_black_666666;
            Color col_gray_e6e6e6;

            public Button button;
            public LayoutElement layoutElement;
            public Text text;
            public Outline outline;
            public Image image;
            /// <summary>
            /// isNumber is set once SetUIText_number runs and is never cleared, which takes the
            /// button out of hover tinting for good.
            /// </summary>
            bool isNumber;
            bool isCurrentNumber;
            bool isEnable = true;

            void init_colors()
            {
                ColorUtility.TryParseHtmlString("#74b10c", out col_green_74b10c);
                ColorUtility.TryParseHtmlString("#666666", out col_black_666666);
                ColorUtility.TryParseHtmlString("#e6e6e6", out col_gray_e6e6e6);
            }

            /// <summary>
            /// Calls the base first, then tints text, outline and icon green. Disabled buttons and
            /// number slots are skipped so their colours stay as set.
            /// </summary>
            public override void OnPointerEnter(PointerEventData eventData)
            {
                base.OnPointerEnter(eventData);
                if (!isEnable)
                {
                    return;
                }

                if (isNumber)
                {
                    return;
                }


                if (text != null)
                {
                    text.color = col_green_74b10c;
                }
                if (outline != null)
                {
                    outline.effectColor = col_green_74b10c;
                }
                if (image != null)
                {
                    image.color = col_green_74b10c;
                }
            }

            /// <summary>
            /// Undoes the hover tint with the resting colours and uses the same early exits as
            /// OnPointerEnter.
            /// </summary>
            public override void OnPointerExit(PointerEventData eventData)
            {
                base.OnPointerExit(eventData);
                if (!isEnable)
                {
                    return;
                }

                if (isNumber)
                {
                    return;
                }
                if (text != null)
                {
                    text.color = col_black_666666;
                }
                if (outline != null)
                {
                    outline.effectColor = col_gray_e6e6e6;
                }
                if (image != null)
                {
                    image.color = col_black_666666;
                }
            }

            /// <summary>
            /// Looks for direct children named "Text" and "Image" and for the Outline,
            /// LayoutElement and Button on this GameObject. Missing children or components stay
            /// null and are skipped later, except button, which InitUI, SetUIText_number and
            /// SetEnable use directly.
            /// </summary>
            public void _Init()
            {
                init_colors();
                var tf_Text = transform.Find("Text");
                var tf_Image = transform.Find("Image");
                image = tf_Image == null ? null : tf_Image.GetComponent<Image>();
                text = tf_Text == null ? null : tf_Text.GetComponent<Text>();
                outline = GetComponent<Outline>();
                layoutElement = GetComponent<LayoutElement>();
                button = GetComponent<Button>();
                if (text !=null)
                {
                    // Resting colours are applied right away, so the look does not depend on how
                    // the prefab was styled.
                    text.color = col_black_666666;
                }
                if (outline != null)
                {
                    outline.effectColor = col_gray_e6e6e6;
                }
                if (image != null)
                {
                    image.color = col_black_666666;
                }
            }

            /// <summary>
            /// Does nothing when there is no LayoutElement, leaving the size up to the layout
            /// group.
            /// </summary>
            public void SetUISize(float width, float height)
            {
                if (layoutElement != null)
                {
                    layoutElement.preferredHeight = height;
                    layoutElement.preferredWidth = width;
                }                
            }

            /// <summary>
            /// Turns this button into a page-number label and colours it as current or not.
            /// </summary>
            public void SetUIText_number(int num, bool iscurrent)
            {
                isNumber = true;
                isCurrentNumber = iscurrent;
                // Switching off the Button component makes the number slots non-clickable, so only
                // the four navigation buttons change pages.
                button.enabled = false;
                var numstr = num.ToString();
                if (text != null)
                {
                    text.text = numstr;
                }
                // Width grows 7 units per digit while the height stays 27. For example, page 12
                // gives 34 wide and page 1234 gives 48. Five or more digits leave the size
                // unchanged.
                switch (numstr.Length)
                {
                    case 1:
                        SetUISize(27, 27);
                        break;
                    case 2:
                        SetUISize(34, 27);
                        break;
                    case 3:
                        SetUISize(41, 27);
                        break;
                    case 4:
                        SetUISize(48, 27);
                        break;
                    default:
                        break;
                }
                // The current page gets green text and a cleared outline. Other pages get the
                // resting grey text and light outline.
                if (iscurrent)
                {
                    if (text != null)
                    {
                        text.color = col_green_74b10c;
                    }
                    if (outline != null)
                    {
                        outline.effectColor = Color.clear;
                    }
                    if (image != null)
                    {
                        image.color = col_black_666666;
                    }
                }
                else
                {
                    if (text != null)
                    {
                        text.color = col_black_666666;
                    }
                    if (outline != null)
                    {
                        outline.effectColor = col_gray_e6e6e6;
                    }
                    if (image != null)
                    {
                        image.color = col_black_666666;
                    }
                }
            }

            /// <summary>
            /// Disabling resets the resting colours first, so a hover tint cannot stay on a button
            /// that then stops getting pointer updates through the isEnable check.
            /// </summary>
            public void SetEnable(bool enable)
            {
                isEnable = enable;
                if (!enable)
                {
                    if (text != null)
                    {
                        text.color = col_black_666666;
                    }
                    if (outline != null)
                    {
                        outline.effectColor = col_gray_e6e6e6;
                    }
                    if (image != null)
                    {
                        image.color = col_black_666666;
                    }
                }
                // This toggles the Button component itself, and a disabled Button does not fire
                // onClick.
                button.enabled = enable;
            }
        }
    }
}
