// Paging with the t3 page bar (first, previous, next, last, three page numbers) and the nine-button bar.
using System.Linq;
using TorlaDex.Components;
using TorlaDex.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    public class PaginationTests : EngineRun
    {
        /// <summary>
        /// Each page button has a Text child for its number and an Image child, found by those
        /// names; Numbers reads the "Text" child.
        /// </summary>
        static GameObject PageButton(string name, Transform parent)
        {
            GameObject go = Ui.Node(name, parent, typeof(Image), typeof(Button), typeof(LayoutElement), typeof(Outline));
            Ui.Add<Text>("Text", go.transform);
            Ui.Add<Image>("Image", go.transform);
            return go;
        }

        /// <summary>
        /// Assigns all seven buttons before activation, so the bar has every slot when it starts.
        /// </summary>
        static GalbevelUIPaginationView_t3_f12 T3Bar()
        {
            GameObject root = Ui.Root("pagination_t3_f12");
            var bar = root.AddComponent<GalbevelUIPaginationView_t3_f12>();
            bar.page_start = PageButton("page_start", root.transform);
            bar.page_last = PageButton("page_last", root.transform);
            bar.page_current_l = PageButton("page_current_l", root.transform);
            bar.page_current_c = PageButton("page_current_c", root.transform);
            bar.page_current_r = PageButton("page_current_r", root.transform);
            bar.page_next = PageButton("page_next", root.transform);
            bar.page_end = PageButton("page_end", root.transform);
            root.SetActive(true);
            return bar;
        }

        /// <summary>
        /// Joins the numbers of the visible page slots only, so hidden slots drop out, giving
        /// strings such as "1 2 3".
        /// </summary>
        static string Numbers(GalbevelUIPaginationView_t3_f12 bar)
        {
            return string.Join(" ", new[] { bar.page_current_l, bar.page_current_c, bar.page_current_r }
                .Where(g => g.activeSelf).Select(g => g.transform.Find("Text").GetComponent<Text>().text));
        }

        [Fact]
        public void T3BarPagesThroughFirstPreviousNextLast()
        {
            var bar = T3Bar();
            int changes = 0;
            // Counts page-change events; the five clicks below change the page five times, so a
            // total of 5 shows that setting MaxPageNumber raised none.
            bar.OnCurrentPageNumberChangedEvent += (s, e) => changes++;
            bar.MaxPageNumber = 10;
            Assert.Equal("1 2 3", Numbers(bar));

            // From page 1, next goes to 2; the window stays at 1 2 3 because page 2 is already in
            // the middle slot.
            Ui.Click(bar.page_next.GetComponent<Button>());
            Assert.Equal(2, bar.CurrentPageNumber);
            Assert.Equal("1 2 3", Numbers(bar));
            // At page 3 the window shifts to 2 3 4, keeping the current page centred.
            Ui.Click(bar.page_next.GetComponent<Button>());
            Assert.Equal("2 3 4", Numbers(bar));

            // page_end jumps to the last page, 10, and the window clamps to 8 9 10 instead of
            // running past the maximum; page_last then steps back one to 9, and page_start returns
            // to 1.
            Ui.Click(bar.page_end.GetComponent<Button>());
            Assert.Equal(10, bar.CurrentPageNumber);
            Assert.Equal("8 9 10", Numbers(bar));
            Ui.Click(bar.page_last.GetComponent<Button>());
            Assert.Equal(9, bar.CurrentPageNumber);
            Ui.Click(bar.page_start.GetComponent<Button>());
            Assert.Equal(1, bar.CurrentPageNumber);
            Assert.Equal(5, changes);
        }

        [Fact]
        public void T3BarBlocksMovesPastTheEnds()
        {
            var bar = T3Bar();
            bar.MaxPageNumber = 3;
            // With three pages, stepping back from page 1 and stepping forward from page 3 both
            // leave the page unchanged.
            Ui.Click(bar.page_last.GetComponent<Button>());
            Ui.Click(bar.page_start.GetComponent<Button>());
            Assert.Equal(1, bar.CurrentPageNumber);
            Ui.Click(bar.page_end.GetComponent<Button>());
            Ui.Click(bar.page_next.GetComponent<Button>());
            Assert.Equal(3, bar.CurrentPageNumber);
            // At page 3 of 3 the window is still 1 2 3, and the current page sits in the right
            // slot, whose text takes the colour parsed into green.
            Assert.Equal("1 2 3", Numbers(bar));
            Color green; ColorUtility.TryParseHtmlString("#74b10c", out green);
            Assert.Equal(green, bar.page_current_r.transform.Find("Text").GetComponent<Text>().color);
        }

        [Fact]
        public void NineButtonBarShowsNeighboursAndEllipsesOneBased()
        {
            GameObject root = Ui.Root("pagination");
            var bar = root.AddComponent<GalbevelUIPaginationView>();
            // All nine buttons are assigned before the root is activated, so the bar finds every
            // slot set.
            bar.button_ll = Ui.Button("ll", root.transform); bar.button_l_ = Ui.Button("l_", root.transform);
            bar.button_l2 = Ui.Button("l2", root.transform); bar.button_l1 = Ui.Button("l1", root.transform);
            bar.button_c = Ui.Button("c", root.transform);
            bar.button_r1 = Ui.Button("r1", root.transform); bar.button_r2 = Ui.Button("r2", root.transform);
            bar.button_r_ = Ui.Button("r_", root.transform); bar.button_rr = Ui.Button("rr", root.transform);
            root.SetActive(true);
            bar.MaxPageNumber = 9;
            // Jumping to the end and then clicking the l2 button lands on page 7.
            Ui.Click(bar.button_rr);
            Ui.Click(bar.button_l2);
            Assert.Equal(7, bar.CurrentPageNumber);
            // Takes the texts of active buttons only, so hidden slots are left out of the expected
            // string.
            var shown = new[] { bar.button_ll, bar.button_l_, bar.button_l2, bar.button_l1, bar.button_c, bar.button_r1, bar.button_r2, bar.button_r_, bar.button_rr }
                .Where(b => b.gameObject.activeSelf).Select(b => b.Text);
            Assert.Equal("1 ... 6 7 8 9 10", string.Join(" ", shown));
        }
    }
}
