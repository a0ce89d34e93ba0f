// ElraNix 1.1: the floor-plan search (HouseSearchResultManager over AutoInterface's house-type search), its area
// and bedroom filter buttons (HouseSearchComplementPara) and the "no result: draw a plan" add-on
// (HouseSearchResultPlusFunction); a press on a card opens its plan, its star adds or removes the favourite. The search screen is the Player's prefab (SearchUIPrefab) with its result screen,
// opened through the title bar; its city drop-down lists the server's cities (CityDropdownList) and searches the one chosen.
using System.Collections.Generic;
using System.Linq;
using ElraNix;
using ElraNix.DataNotConfuser;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HouseSearchTests : ElraNixRun
    {
        GameObject root;
        HouseSearchResultManager search;
        List<BriefDesignInfoView> cards = new List<BriefDesignInfoView>();

        public HouseSearchTests()
        {
            SignIn();
            StartMain();
            // the search screen, opened through the title bar, and its result screen
            GameObject screen = TitleBar.Open(PelteVio.PathConst.SearchUIPrefab);
            search = screen.GetComponentInChildren<HouseSearchResultManager>(true);
            root = search.gameObject;
            cards = Get<List<UIInterface>>(search, "uis").Cast<BriefDesignInfoView>().ToList();
            RunUntil(() => Get<Dropdown>(search, "m_pCityListDropdown").options.Count == 4, "the server's cities");
        }

        public override void Dispose()
        {
            HouseSearchResultManager.search_area_id = HouseSearchResultManager.search_area_name = string.Empty;
            AppRunData.SearchCity = AppRunData.SearchKeyword = AppRunData.SearchCityId = string.Empty;
            Input.mousePosition = Vector3.zero;
            HouseSearchComplementPara.Instance = null;
            foreach (var f in typeof(HouseSearchComplementPara).GetFields().Where(f => f.IsStatic && f.FieldType == typeof(string)))
                f.SetValue(null, string.Empty);
            base.Dispose();
        }

        string[] Shown() { return cards.Where(c => c.gameObject.activeSelf).Select(c => c.namesizeText.text).ToArray(); }

        /// <summary>Does what starts a search and runs frames until its results are shown.</summary>
        void Await(System.Action start)
        {
            Wire(search, "listData", (HouseListData)null);
            start();
            RunUntil(() => { var d = Get<HouseListData>(search, "listData"); return d != null && d.data.count != null; }, "search");
        }

        // as the search screen hands a city and keyword over (HouseSearchUIManager.ChangeSearchKeyword)
        void Search(string city, string keyword) { Await(() => search.LoadSearchResultUI(city, keyword, "")); }

        [Fact]
        public void SearchByCityAndKeywordFillsTheCardsAndThePageBar()
        {
            root.SetActive(true);
            Frames(1);
            Search("全国", "");
            Assert.Equal(new[] { "阳光花园 两室一厅 86㎡", "滨江一号 三室两厅 120㎡" }, Shown());
            Assert.Equal(new[] { "北京", "上海" }, cards.Take(2).Select(c => c.briefinfoText.text));
            Assert.False(cards[2].gameObject.activeSelf);
            var bar = Get<GalbevelUIPaginationView>(search, "galbevelUIPaginationView");
            Assert.Equal("1", string.Join(" ", new[] { bar.button_ll, bar.button_l_, bar.button_l2, bar.button_l1, bar.button_c, bar.button_r1, bar.button_r2, bar.button_r_, bar.button_rr }
                .Where(b => b.gameObject.activeSelf).Select(b => b.Text)));   // one page, shown as 1

            // the search button searches the keyword typed into the search box in the city shown
            Get<InputField>(search, "mInputSearchField").text = "滨江";
            Await(() => Click(Get<Button>(search, "mSearchButton")));
            Assert.Equal(new[] { "滨江一号 三室两厅 120㎡" }, Shown());

            // a city without the plan finds nothing
            Search("广州", "滨江");
            Assert.Empty(Shown());
        }

        [Fact]
        public void CityDropDownListsTheServersCitiesAndAChosenCityIsSearched()
        {
            // the shared list loads once signed in (上海 chosen first); a city chosen in the drop-down is searched
            Dropdown cities = Get<Dropdown>(search, "m_pCityListDropdown");
            Assert.Equal(new[] { "全国", "北京", "上海", "广州" }, cities.options.ConvertAll(o => o.text));
            Assert.Equal(("上海", "310100"), (cities.options[cities.value].text, CityDropdownList.mCityStrDict["上海"]));
            UI.Ui.Press(cities);
            Await(() => cities.value = 1);
            Assert.Equal(new[] { "阳光花园 两室一厅 86㎡" }, Shown());
            UI.Ui.Press(cities);
            Await(() => cities.value = 2);
            Assert.Equal(new[] { "滨江一号 三室两厅 120㎡" }, Shown());

            // after a search typed into the result screen's own box, a city chosen is searched with that keyword
            UI.Ui.Press(Get<InputField>(search, "mInputSearchField"));
            Get<InputField>(search, "mInputSearchField").text = "滨江";
            Await(() => UI.Ui.Press(Get<Button>(search, "mSearchButton")));
            UI.Ui.Press(cities);
            Await(() => cities.value = 1);
            Assert.Empty(Shown());
        }

        [Fact]
        public void ACardsStarAddsAndRemovesTheDesignFavourite()
        {
            string[] Favourites()
            {
                var list = App1<HouseListData>(UrlManager.GetFavorListUrl(), "type", "3");
                return list.data?.list == null ? new string[0] : list.data.list.Select(h => h.house_id).ToArray();
            }
            root.SetActive(true);
            Frames(1);
            Search("全国", "");
            string id = Get<HouseBaseData>(cards[1], "basedata").house_id;
            UI.Ui.Press(cards[1].favorButton);
            RunUntil(() => Favourites().Contains(id), "favourite added");
            UI.Ui.Press(cards[1].favorButton);
            RunUntil(() => !Favourites().Contains(id), "favourite removed");
        }

        [Fact]
        public void APageShowsAsManyPlansAsItsCardsAndTheNextPageTheRest()
        {
            foreach (string n in new[] { "绿城", "翠苑", "金沙" })
                Assert.NotNull(MelviVex.AutoInterface.AddHouseType(new MelviVex._jsonData.JsonHouseType { name = n, area = "45", region_province = "北京", region_city = "北京" }));
            root.SetActive(true);
            Frames(1);
            Search("全国", "");
            Assert.Equal(3, Shown().Length);
            var bar = Get<GalbevelUIPaginationView>(search, "galbevelUIPaginationView");
            Assert.Equal("1 2", string.Join(" ", new[] { bar.button_ll, bar.button_l_, bar.button_l2, bar.button_l1, bar.button_c, bar.button_r1, bar.button_r2, bar.button_r_, bar.button_rr }
                .Where(b => b.gameObject.activeSelf).Select(b => b.Text)));
            string[] first = Shown();

            // a press on the middle card opens its plan's panel (the cards stand side by side)
            UI.Ui.Press(cards[1].designImage);
            var plan = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.SearchSampleHouseByIdPrefab).GetComponent<Mui_FamilySearch>();
            RunUntil(() => plan.dicts.Count > 0 && plan.dicts[0].house_id == Get<HouseBaseData>(cards[1], "basedata").house_id, "the middle card's plan");

            Await(() => Click(bar.button_r1));
            Assert.Equal(2, Shown().Length);
            Assert.Empty(Shown().Intersect(first));
        }

        [Fact]
        public void BedroomAndAreaButtonsFilterUntilTheNextSearch()
        {
            var para = root.GetComponentInChildren<HouseSearchComplementPara>(true);
            Button bigArea = Get<List<Button>>(para, "mAreaButtonList")[1];
            Button allRooms = Get<List<Button>>(para, "mShiButtonList")[0], threeRooms = Get<List<Button>>(para, "mShiButtonList")[1];
            root.SetActive(true);
            Frames(1);
            Search("全国", "");
            Assert.Equal(2, Shown().Length);

            Await(() => Click(threeRooms));
            Assert.Equal(new[] { "滨江一号 三室两厅 120㎡" }, Shown());
            Await(() => Click(allRooms));
            Assert.Equal(2, Shown().Length);
            Await(() => Click(bigArea));
            Assert.Equal(new[] { "滨江一号 三室两厅 120㎡" }, Shown());

            // a new search starts without the filters
            Search("全国", "");
            Assert.Equal(2, Shown().Length);
            Assert.Equal(string.Empty, HouseSearchComplementPara.mSearchArea_min);
        }

        [Fact]
        public void ResultCountShowsTheBannerOrTheDrawAPlanButton()
        {
            var plus = root.GetComponentInChildren<HouseSearchResultPlusFunction>(true);
            Button paint = Get<Button>(plus, "m_pPaintNewHouseButton"), paint2 = Get<Button>(plus, "m_pPaintNewHouseButton2");
            Text banner = Get<Text>(plus, "m_pSearchResultText"), none = Get<Text>(plus, "m_pNoSearchResultText");
            root.SetActive(true);
            Frames(1);

            Search("全国", "");
            Assert.True(banner.gameObject.activeSelf);
            Assert.Equal("为您找到<color=#f10d0d>2</color>张符合要求的户型图", banner.text);
            Assert.False(paint2.gameObject.activeSelf);
            Assert.False(none.gameObject.activeSelf);

            Search("广州", "");
            Assert.True(none.gameObject.activeSelf);
            Assert.True(paint2.gameObject.activeSelf);
            Assert.False(banner.gameObject.activeSelf);
            Assert.False(paint.gameObject.activeSelf);

            // drawing a new plan opens the plan editor on an empty plan
            PaintHouseDataLoader.PaintHouseData = "{\"old\":1}";
            Click(paint2);
            Frames(1);
            Assert.Null(PaintHouseDataLoader.PaintHouseData);
            Assert.Equal(SceneState.New, PaintHouseDataLoader.sceneState);
            Assert.Equal("PaintHouse3", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
