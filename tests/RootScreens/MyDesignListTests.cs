// The "my designs" list (MyDesignListManager with its tabs MyDesignListView, cards MyDesignPrefab and the
// card's operation panel SampleHousePanelManager). The list shows the signed-in user's designs three to a page
// (v1705/search/design), the pager counts the pages from 0, shows them from 1 and turns them; a card's delete asks for confirmation, deletes
// the design on the server and reloads the page; the "published" and "bought" tabs list the user's own published and
// bought sample rooms; a card's copy shows in the list it refreshes. The pointer over a card shows its hover button,
// which opens the design: the pointer reaches each card, as the list lays them side by side.
using System.Collections.Generic;
using System.Linq;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MyDesignListTests : RootRun
    {
        public override void Dispose() { MyDesignListManager.m_pType = DisplayListType.DisplayMyDesign; Input.mousePosition = Vector3.zero; base.Dispose(); }

        internal class Panel { public MyDesignListManager list; public Button design, publish, shop; public GalbevelUIPaginationView pager; public GameObject container; }

        /// <summary>The main scene's list, opened through the title bar, and its tabs, pager and cards' container.</summary>
        internal static Panel Build()
        {
            var p = new Panel();
            GameObject root = TitleBar.Open("MyDesignList");
            p.list = root.GetComponent<MyDesignListManager>();
            p.design = root.transform.Find("MyDesignButton").GetComponent<Button>();
            p.publish = root.transform.Find("MyPublishButton").GetComponent<Button>();
            p.shop = root.transform.Find("MyShopButton").GetComponent<Button>();
            p.container = root.transform.Find("List").gameObject;
            p.pager = p.list.miaoUIPaginationView;
            return p;
        }

        internal static string[] Shown(Panel p)
        {
            return p.container.GetComponentsInChildren<MyDesignPrefabView>(true).Where(v => v.gameObject.activeSelf)
                .Select(v => ((Text)typeof(MyDesignPrefabView).GetField("nameText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(v)).text).ToArray();
        }
        /// <summary>The page numbers the pager shows.</summary>
        static string Pages(Panel p)
        {
            return string.Join(" ", new[] { p.pager.button_ll, p.pager.button_l_, p.pager.button_l2, p.pager.button_l1, p.pager.button_c, p.pager.button_r1, p.pager.button_r2, p.pager.button_r_, p.pager.button_rr }
                .Where(b => b.gameObject.activeSelf).Select(b => b.Text));
        }
        internal static void UntilShown(Panel p, params string[] names) { Until(() => Shown(p).SequenceEqual(names), () => string.Join(",", Shown(p))); }

        [Fact]
        public void ACardsHoverButtonShowsUnderThePointerAndOpensItsDesignsHouse()
        {
            // three designs side by side: the middle one made from a drawn plan, the others from a plan without a drawing
            string plan = AutoInterface.AddHouseType(new JsonHouseType { name = "画好的", house_2Djson = House.PlanJson });
            Assert.NotNull(AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = "设计A", from_id = plan }));
            Assert.NotNull(AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = "设计B", from_id = "11" }));
            Panel p = Build();
            UntilShown(p, "现代两室", "设计A", "设计B");
            Frames(5);
            MyDesignPrefabView card = p.container.GetComponentsInChildren<MyDesignPrefabView>().ElementAt(1);
            Assert.False(card.onHoverButton.gameObject.activeSelf);

            // the pointer over the card shows its button; a press there opens the design's plan in the 3D scene
            Input.mousePosition = UI.Ui.CentreOf(card.onHoverButton);
            Frames(1);
            Assert.True(card.onHoverButton.gameObject.activeSelf);
            UI.Ui.Press(card.onHoverButton);
            Assert.Equal(House.PlanJson, Create3DHouse.blueJson);
            Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "empty" && Engine.s_pendingScene == null);
        }

        [Fact]
        public void DesignsShowThreeToAPageTurnAndDeleteFromTheirCard()
        {
            foreach (string n in new[] { "设计A", "设计B", "设计C", "设计D" })
                Assert.NotNull(AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = n, from_id = "11" }));
            Panel p = Build();
            UntilShown(p, "现代两室", "设计A", "设计B");
            Assert.Equal("1 2", Pages(p));     // page 1 of 2, the pager's pages counted from 0 and shown from 1

            Frames(5);     // the first load ends (one card a frame), then the tabs and the pager are listened to
            UI.Ui.Click(p.pager.button_r1);
            UntilShown(p, "设计C", "设计D");
            Assert.Equal(("1 2", "2"), (Pages(p), p.pager.button_c.Text));

            // the last card's operation panel: delete, confirmed in the message box
            MyDesignPrefabView card = p.container.GetComponentsInChildren<MyDesignPrefabView>(true).Where(v => v.gameObject.activeSelf).Last();
            SearchSampleRoomsTests.Click(card.openPanelButton);
            Assert.True(card.operationPanel.gameObject.activeSelf);
            SearchSampleRoomsTests.Click((Button)typeof(SampleHousePanelManager).GetField("DeleteButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(card.operationPanel));
            var box = Object.FindObjectsOfType<GalbeZo.UIView.MessageBoxView>().Single();
            Assert.Equal("确定要删除此户型图吗？", box.txtMessage.text);
            SearchSampleRoomsTests.Click(box.btnOK);
            UntilShown(p, "设计C");
            int all;
            Assert.DoesNotContain("设计D", AutoInterface.GetSampleHouseInfoByKeyword(out all, 0, 20, "设计").Select(h => h.name));

            // the published and the bought tabs: the user's own published and bought rooms only, on one page
            SearchSampleRoomsTests.Click(p.publish);
            UntilShown(p, "现代两室");
            Assert.NotNull(AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = "买来的", from_id = "12", is_buy = "1" }));
            SearchSampleRoomsTests.Click(p.shop);
            UntilShown(p, "买来的");
            Assert.Equal(DisplayListType.DisplayMyShop, MyDesignListManager.m_pType);
            Assert.Equal("1", Pages(p));
        }

        [Fact]
        public void ACardsCopyShowsInTheRefreshedList()
        {
            Panel p = Build();
            UntilShown(p, "现代两室");
            Frames(5);
            MyDesignPrefabView card = p.container.GetComponentsInChildren<MyDesignPrefabView>(true).First(v => v.gameObject.activeSelf);
            SearchSampleRoomsTests.Click(card.openPanelButton);
            SearchSampleRoomsTests.Click((Button)typeof(SampleHousePanelManager).GetField("CopySampleHouseButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(card.operationPanel));
            UntilShown(p, "现代两室", "现代两室");
        }
    }
}
