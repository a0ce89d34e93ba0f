// ElraNix 1.4, the "My" area: a card's favourite star (APIConnection.changeFavorState), the favourites panel's tabs
// (FavorPanelManager over the VirtualListUI2 lists, each tab its type of favourites), the balance list (BalanceListUI),
// the about page (MyInfoUI) and the version label (SetVersionOnStart); the message centre's MessageList: tests/Mall/MessageTests.cs.
// The about page opens from the plan editor's settings menu (pressed by pointer) and a my-designs card is made from its prefab, both as
// the Player holds them; the card with its star is shown by nothing in the program: the Player's main scene holds it
// hidden, and a test shows it. The balance list, the version label and the favourites panel (FavorPanelManager, the
// Player's favourites prefab mui_myfavorites, loaded by its name) open through the title bar.
using System.Collections.Generic;
using System.Linq;
using DataNotConfuser;
using ElraNix;
using ElraNix.DataNotConfuser;
using ElraNix.UI;
using LitJson;
using PelteVio;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MyAreaTests : ElraNixRun
    {
        public MyAreaTests() { SignIn(); }

        /// <summary>The app1 list of the signed-in user's sample rooms, as the server has it now.</summary>
        HouseListData MyRooms() { return App1<HouseListData>(UrlManager.GetDesignListUrl()); }

        /// <summary>A part the Player's main scene holds hidden (nothing in the tree shows it), after the start.</summary>
        static GameObject Part(string name)
        {
            StartMain();
            return GameObject.Find("UICanvas").transform.Find(name).gameObject;
        }

        [Fact]
        public void HouseCardsStarAddsAndRemovesTheFavourite()
        {
            GameObject root = Part("HouseCard");
            var card = root.GetComponent<BriefHouseInfoView>();
            var star = card.favorButton.GetComponent<FavorStateSetting>();
            root.SetActive(true);
            Frames(1);   // its Start wires the star
            card.setUIData(MyRooms().data.list.Single(h => h.house_id == "101"));
            Assert.False(star.isFavor);

            Click(card.favorButton);
            Assert.True(star.isFavor);
            RunUntil(() => MyRooms().data.list[0].if_collect == "1", "favourite added");
            Click(card.favorButton);
            Assert.False(star.isFavor);
            RunUntil(() => MyRooms().data.list[0].if_collect == "0", "favourite removed");
        }

        [Fact]
        public void SigningInAgainKeepsTheNewSessionSoTheStarStillWorks()
        {
            string first = LoginUI.userData.data.token;
            APIConnection.instance.ReLogin("13000000001", "house-one");   // signed in again: the server ends the first session
            RunUntil(() => LoginUI.userData.data.token != first, "the new session taken");
            APIConnection.instance.changeFavorState(3, "101", true);
            RunUntil(() => MyRooms().data.list.Single(h => h.house_id == "101").if_collect == "1", "favourite added");
        }

        [Fact]
        public void FavouritesPanelListsTheUsersHousesAndProducts()
        {
            APIConnection.instance.changeFavorState(3, "101", true);    // a design's card
            APIConnection.instance.changeFavorState(1, "11", true);     // a house's card
            APIConnection.instance.changeFavorState(2, "502", true);
            RunUntil(() => MyRooms().data.list[0].if_collect == "1", "favourites");
            RunFor(0.5f);

            // the panel, opened through the title bar (loaded by the name PathConst.MyFavorPanelPrefab), shows the designs tab
            StartMain();
            GameObject root = TitleBar.Open(PathConst.MyFavorPanelPrefab);
            var panel = root.GetComponent<FavorPanelManager>();
            var designs = Get<MyFavorDesignListUI2>(panel, "mMyFavorDesignListUI2");
            var houseList = Get<MyFavorHouseListUI2>(panel, "mMyFavorHouseListUI2");
            var goods = Get<MyFavorProductListUI2>(panel, "mMyFavorProductListUI2");
            GameObject houses = Get<GameObject>(panel, "mHouseDesignGrid");
            var designCards = Get<List<UIInterface>>(designs, "uis").Cast<BriefFavorDesignInfoView>().ToList();
            RunUntil(() => designs.listData != null, "favourite designs");
            Assert.Equal("现代两室 86", designCards[0].namesizeText.text);
            Assert.False(designCards[1].gameObject.activeSelf);

            // the houses tab: the house only
            Click(Get<Button>(panel, "mHouseButton"));
            var houseCards = Get<List<UIInterface>>(houseList, "uis").Cast<BriefFavorHouseInfoView>().ToList();
            RunUntil(() => houseList.listData != null, "favourite houses");
            Assert.Equal("阳光花园 两室一厅 86", houseCards[0].namesizeText.text);
            Assert.False(houseCards[1].gameObject.activeSelf);

            Click(Get<Button>(panel, "mProductButton"));
            RunUntil(() => goods.listData != null, "favourite products");
            Assert.False(houses.gameObject.activeSelf);
            var productCards = Get<List<UIInterface>>(goods, "uis").Cast<BriefFavorProductInfoView>().ToList();
            Assert.Equal(("布艺三人沙发", "尺寸：230*95*85"), (productCards[0].productNameText.text, productCards[0].brandText.text));
            Assert.False(productCards[1].gameObject.activeSelf);

            // the product's star takes it out of the favourites and the list reloads without it
            Click(productCards[0].favorButton);
            RunUntil(() => !productCards[0].gameObject.activeSelf, "product unfavoured");

            Click(Get<Button>(panel, "mReturnButton"));
            Frames(1);
            Assert.False(root);
        }

        [Fact]
        public void BalanceListShowsTheBalanceAndTheSpendingRows()
        {
            StartMain();
            GameObject root = TitleBar.Open("BalanceList");   // its button loads the first page
            var balance = root.GetComponent<BalanceListUI>();
            Text text = Get<Text>(balance, "m_BalanceText");
            var rows = Get<List<UIInterface>>(balance, "uis");
            var pager = Get<SimpleTurnPage>(balance, "m_UITurnPage");
            RunUntil(() => balance.listData != null, "balance");
            Assert.Equal("余额: <color=#ff5d5d> <size=24><b>80.00</b></size></color> 元", text.text);
            Assert.Equal(("801", "高清效果图 现代两室"), (Get<Text>(rows[0], "m_ConIdText").text, Get<Text>(rows[0], "m_CostDescText").text));
            Assert.False(rows[1].gameObject.activeSelf);
            Assert.Equal(2, Get<int>(pager, "m_nPagNum"));

            // "next" shows the second page (the pager counts from 1, the list from 0)
            balance.listData = null;
            Click(Get<Button>(pager, "mSimpleNextButton"));
            RunUntil(() => balance.listData != null, "the second page");
            Assert.True(rows[0].gameObject.activeSelf);
            Assert.Equal("802", Get<Text>(rows[0], "m_ConIdText").text);
            // the pager stays on the second page: "previous" goes back to the first
            balance.listData = null;
            Click(Get<Button>(pager, "mSimplePreviousButton"));
            RunUntil(() => balance.listData != null, "the first page again");
            Assert.Equal("801", Get<Text>(rows[0], "m_ConIdText").text);
            // set on the last page, as a list's load of it sets it: "next" goes nowhere
            pager.Init(2, 1);
            Click(Get<Button>(pager, "mSimpleNextButton"));
            Assert.Equal(2, Get<int>(pager, "mCurrentSelectPageNum"));
        }

        [Fact]
        public void AboutPageShowsTheVersionAndCloses()
        {
            // the plan editor's settings menu, pressed by pointer, and its "settings" item open the page
            StartMain();
            UnityEngine.SceneManagement.SceneManager.LoadScene("PaintHouse3");
            Frames(2);
            var menu = Get<MaterialUI.MaterialDropdown>(Object.FindObjectOfType<PaintUIOperation>(), "m_ConfigDropDown");
            Ui.Press(menu.GetComponent<Button>());
            Ui.Press(menu.GetComponentsInChildren<Text>().Single(t => t.text == "设置").GetComponentInParent<Button>());
            GameObject page = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.MyInfoUI);
            Frames(1);
            Assert.Equal("优选VR客户端版本号：V" + UpdateVersionUI.m_CurVerNum, Get<Text>(page.GetComponent<MyInfoUI>(), "m_pVersionText").text);

            // a press on its mask beside the page closes it
            Ui.Press(Get<Button>(page.GetComponent<MyInfoUI>(), "m_MaskButton"));
            Frames(1);
            Assert.False(page);
        }

        [Fact]
        public void VersionLabelShowsTheClientsVersion()
        {
            StartMain();
            GameObject root = TitleBar.Open("VersionLabel");
            Text label = Get<Text>(root.GetComponent<SetVersionOnStart>(), "m_pVersionText");
            Frames(1);
            Assert.Equal("星图VR客户端：V" + UpdateVersionUI.m_CurVerNum, label.text);
        }

        [Fact]
        public void MyDesignCardCopiesAndDeletesItsSampleRoom()
        {
            // a card of the my-designs list, as the list makes it (MyDesignListManager)
            GameObject root = GalbevelUIManager.Instance.Instantiate(PathConst.MyDesignPrefab);
            var view = root.GetComponent<MyDesignPrefabView>();
            var card = root.GetComponent<MyDesignPrefabControl>();
            Text name = Get<Text>(view, "nameText");
            Frames(1);

            card.SetSampleHouseId("101");   // as the list binds its cards
            RunUntil(() => name.text == "现代两室", "sample room");
            Click(view.openPanelButton);
            Assert.True(view.operationPanel.gameObject.activeSelf);

            Click(Get<Button>(view.operationPanel, "CopySampleHouseButton"));
            RunUntil(() => MyRooms().data.list.Count(h => h.name == "现代两室") == 2, "copy");

            Click(Get<Button>(view.operationPanel, "DeleteButton"));
            var box = Object.FindObjectsOfType<GalbeZo.UIView.MessageBoxView>().Single();
            Assert.Equal("确定要删除此户型图吗？", box.txtMessage.text);
            Click(box.btnOK);
            RunUntil(() => MyRooms().data.list.All(h => h.house_id != "101"), "delete");
            Assert.Single(MyRooms().data.list, h => h.name == "现代两室");
        }
    }
}
