// Items in the grid, list and tree views (grid and list: a delete leaves no view past the new count; tree: add, find and delete a node by path, expand, collapse).
using System.Collections.Generic;
using System.Linq;
using TorlaDex;
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    public class CollectionViewTests : EngineRun
    {
        /// <summary>
        /// Builds a grid of the given size with a content panel, a hidden item template and a
        /// vertical scrollbar, activating the root last.
        /// </summary>
        static MiaoUIGridView Grid(float width, float height)
        {
            GameObject root = Ui.Root("grid");
            var grid = root.AddComponent<MiaoUIGridView>();
            grid.Size = new Vector2(width, height);
            grid.ContentPanel = Ui.Add<GalbevelUIView>("content", root.transform);
            grid.ItemTemplate = Ui.Add<GalbevelUIView>("item", root.transform);
            grid.ItemTemplate.gameObject.SetActive(false);
            grid.VerticalScrollBar = Ui.Add<Scrollbar>("vbar", root.transform);
            root.SetActive(true);
            return grid;
        }

        static int[] Shown(GalbevelUICollectionView<GalbevelUIView> view)
        {
            // Maps each displayed view to its data index and sorts, so the order the views were
            // made in does not matter.
            return view.FindAllDisplayedItemView().Select(view.FindItemIndex).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void GridShowsOnlyTheCellsInViewAndScrolls()
        {
            var grid = Grid(694, 540);
            var filled = new List<int>();
            // Records each data index the grid fills, so the test can see which items are filled
            // when the grid scrolls.
            grid.OnItemUpdateUI += (s, e) => filled.Add(e.DataIndex);
            grid.ItemCount = 9;
            grid.RefushUI();
            // Three items make a row, so index 4 is at row 1, column 1; its position (347, -270)
            // means columns 347 wide and rows 270 high. A 694×540 view therefore covers columns 0
            // and 1 of rows 0 and 1: items 0, 1, 3 and 4.
            Assert.Equal(new[] { 0, 1, 3, 4 }, Shown(grid));
            Assert.Equal(new Vector2(347, -270), grid.FindItemView(4).LocalPosition);

            // Nine items make three rows, and a scrollbar value of 1 shows the last two, rows 1
            // and 2, giving 3, 4, 6 and 7.
            grid.VerticalScrollBar.value = 1f;
            Assert.Equal(new[] { 3, 4, 6, 7 }, Shown(grid));
            // Each index is filled once: 3 and 4 keep their views on scroll and only 6 and 7 are
            // filled anew.
            Assert.Equal(new[] { 0, 1, 3, 4, 6, 7 }, filled.OrderBy(i => i).ToArray());
            Frames(1);
            // One frame later the content holds just the four views on show, so views scrolled out
            // are gone by then.
            Assert.Equal(4, grid.ContentPanel.transform.childCount);
        }

        [Fact]
        public void GridMakesNoViewsPastTheItemCountAndDropsTheLastAfterADelete()
        {
            // A 2000×2000 view is large enough that all five items show.
            var grid = Grid(2000, 2000);
            grid.ItemCount = 5;
            grid.RefushUI();
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Shown(grid));
            grid.ItemCount = 4;     // an item deleted
            // UpdateUI alone, after the count drops, removes the view for index 4.
            grid.UpdateUI();
            Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid));
        }

        [Fact]
        public void ListShowsTheItemsInViewAsItScrollsAndDropsDeletedOnes()
        {
            GameObject root = Ui.Root("list");
            var list = root.AddComponent<MiaoUIListView>();
            list.Size = new Vector2(100, 250);
            list.LayoutMode = MiaoUIListView.ListViewLayoutMode.vertical;
            list.ContentPanel = Ui.Add<GalbevelUIView>("content", root.transform);
            list.ItemTemplate = Ui.Add<GalbevelUIView>("item", root.transform);
            list.ItemTemplate.gameObject.SetActive(false);
            root.SetActive(true);
            list.ItemCount = 10;
            list.UpdateUI();
            // At offset 0 the 250-high view covers items 0 to 2; item 6 at y -600 shows that each
            // item is 100 high.
            Assert.Equal(new[] { 0, 1, 2 }, Shown(list));
            list.ViewPortOffset = new Vector2(0, 500);
            // Offset 500 covers 500 to 750, which is items 5 to 7.
            Assert.Equal(new[] { 5, 6, 7 }, Shown(list));
            Assert.Equal(-600f, list.FindItemView(6).LocalPosition.y);
            list.ItemCount = 6;     // items deleted while scrolled to the end
            list.UpdateUI();
            // With only six items, the window at offset 500 keeps just item 5.
            Assert.Equal(new[] { 5 }, Shown(list));
        }

        [Fact]
        public void TreeAddsFindsDeletesExpandsAndCollapses()
        {
            GameObject root = Ui.Root("tree");
            var tree = root.AddComponent<MiaoUITreeView>();
            tree.content = Ui.Panel("content", root.transform);
            GameObject templates = Ui.Node("templates", root.transform);
            templates.SetActive(false);
            // Slot 0 stays null; templates exist only for layers 1 and 2, which matches the
            // two-level paths added below.
            tree.template_itemviews = new TreeNodeView[3];
            for (int layer = 1; layer < 3; layer++)
            {
                var t = tree.template_itemviews[layer] = Ui.Add<TreeNodeView>("layer" + layer, templates.transform);
                // Each row is 30 high, which sets the 30-unit steps in the positions checked
                // below.
                t.Size = new Vector2(200, 30);
                t.item_text = Ui.Add<GalbevelUILabel>("label", t.transform);
                t.item_text.textView = Ui.Add<Text>("Text", t.item_text.transform);
            }
            root.SetActive(true);

            tree.AddNodeByPath("家具", "沙发");
            tree.AddNodeByPath("家具", "床");
            tree.AddNodeByPath("灯具", "吊灯");
            // GetPathString joins the names with "-" and starts with a "-", which TrimStart
            // removes.
            Assert.Equal("家具-床", tree.GetNodeByPath("家具", "床").GetPathString().TrimStart('-'));
            tree.DeleteNodeByPath("灯具", "吊灯");
            Assert.Null(tree.GetNodeByPath("灯具", "吊灯"));
            tree.InitUI();
            Frames(1);

            var rows = tree.content.GetComponentsInChildren<TreeNodeView>(true);
            // Rows come parent first, then its children; deleting the only child of the second
            // top-level node keeps that node.
            Assert.Equal(new[] { "家具", "沙发", "床", "灯具" }, rows.Select(r => r.item_text.textView.text));
            // At the start only top-level rows are active; the rows' object names match their
            // texts.
            Assert.Equal(new[] { "家具", "灯具" }, rows.Where(r => r.gameObject.activeSelf).Select(r => r.name));

            // Clicking a top-level row expands it, and every row is then stacked 30 units below
            // the one before.
            Ui.Click(rows[0]);
            Assert.Equal(new[] { 0f, -30f, -60f, -90f }, rows.Select(r => r.transform.localPosition.y));
            Assert.True(rows.All(r => r.gameObject.activeSelf));
            Ui.Click(rows[0]);
            Assert.Equal(new[] { "家具", "灯具" }, rows.Where(r => r.gameObject.activeSelf).Select(r => r.name));
            // Collapsing it again moves the last top-level row up to -30, directly under the
            // first.
            Assert.Equal(-30f, rows[3].transform.localPosition.y);
        }
    }
}
