// The sample-room search (with the panels it fills, Mui_FamilySearch and Mui_SearchDataInfo_Panel, and its row cards
// ScrollrectItem): a floor plan's card opens the panel of the plan and the sample rooms made from it
// (VRRoomMainUI2.SearchSampleHouseByHouseId, as BriefDesignInfoView's button calls it), which
// MCtrlSearchSampleFromHouse fills from the backend: the plan's details, row 0 the plan, rows 1.. its sample rooms;
// a card's favourite button sets the favourite on the server.
using System.Linq;
using ElraNix;
using MelviVex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SearchSampleRoomsTests : RootRun
    {
        /// <summary>Opens the panel of a plan as its card does and waits until its rows are bound.</summary>
        internal static Mui_FamilySearch Open(string planId, int rows)
        {
            GameObject open = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.SearchSampleHouseByIdPrefab);
            UIDataFamilySearchItem before = open ? open.GetComponent<Mui_FamilySearch>().GetUIData(0) : null;
            VRRoomMainUI2.instance.SearchSampleHouseByHouseId(planId);
            var panel = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.SearchSampleHouseByIdPrefab).GetComponent<Mui_FamilySearch>();
            Until(() => panel.dicts.Count == rows && panel.dicts[0] != before && panel.dicts[0].house_id == planId);
            return panel;
        }
        static string Label(Button b) { return b.transform.Find("Text").GetComponent<Text>().text; }
        static ScrollrectItem Row(Mui_FamilySearch panel, int i) { return panel.controlitemMove._transDict[i].GetComponent<ScrollrectItem>(); }
        internal static void Click(Component c)
        {
            ExecuteEvents.Execute(c.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Frames(1);
        }

        [Fact]
        public void PlanCardOpensThePlanAndTheSampleRoomsMadeFromIt()
        {
            Mui_FamilySearch panel = Open("11", 2);
            Mui_SearchDataInfo_Panel d = panel.datas;

            Assert.Equal("搜索户型 > ", Label(d.searchHouseButton));
            Assert.Equal("阳光花园 两室一厅", Label(d.familyTypeNameButton));
            Assert.False(d.styleNameButton.gameObject.activeSelf);
            Assert.Equal("北京北京", d.region.text);
            Assert.Equal("阳光花园", d.aress.text);
            Assert.Equal("二室一厅一厨一卫", d.bedRoom.text);
            Assert.Equal("86", d.buildingArea.text);
            // a plan without a drawing invites one; decoration is off; no price, no buying
            Assert.Equal("去画户型", Label(d.drawingHouseTypeButton));
            Assert.False(d.buyButton.gameObject.activeSelf);
            Assert.False(d.softdecoration_totalpricePanel.activeSelf);

            Assert.Equal(new[] { ("11", 2), ("101", 3) }, new[] { 0, 1 }.Select(i => (Row(panel, i).house_id, Row(panel, i).type)));
            Assert.Equal(("101", 3), (panel.GetUIData(1).house_id, panel.GetUIData(1).type));
            // the other user's plan has its own sample room only
            Assert.Equal("102", Open("12", 2).GetUIData(1).house_id);
        }

        [Fact]
        public void CardFavouriteButtonSetsAndClearsTheFavouriteOnTheServer()
        {
            Mui_FamilySearch panel = Open("11", 2);
            ScrollrectItem room = Row(panel, 1);
            ExecuteEvents.Execute(room.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
            Assert.True(room.collectButton.gameObject.activeSelf);

            Click(room.collectButton);
            Until(() => AutoInterface.GetSampleHouseFavoriteState("101"));
            Assert.True(room.collectImage.gameObject.activeSelf);
            Assert.False(AutoInterface.GetHouseFavorState("11", true));
            // the plan's card favourites the plan
            Click(Row(panel, 0).collectButton);
            Until(() => AutoInterface.GetHouseFavorState("11", true));

            // opened again, the cards show the favourites
            panel = Open("11", 2);
            Assert.True(panel.GetUIData(0).isCollect && panel.GetUIData(1).isCollect);
            Assert.True(Row(panel, 1).transform.Find("CollectButton/CollectImage").gameObject.activeSelf);

            Click(Row(panel, 1).collectButton);
            Until(() => !AutoInterface.GetSampleHouseFavoriteState("101"));
            Assert.True(AutoInterface.GetHouseFavorState("11", true));
        }
    }
}
