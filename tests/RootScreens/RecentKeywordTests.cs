// Job 31: a recent search ("city/keyword" text with RecentSearchKeyWord) on the floor-plan search screen
// (HouseSearchUIManager) searches that city and keyword again in the result screen (HouseSearchResultManager), which
// then puts it first among the recent searches.
using System.Collections.Generic;
using System.Linq;
using ElraNix;
using PelteVio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RecentKeywordTests : RootRun
    {
        const string Key = "HouseSearchRecentKeywords";
        readonly string savedRecent = PlayerPrefs.HasKey(Key) ? PlayerPrefs.GetString(Key) : null;
        readonly List<int> found = new List<int>();
        void OnFound(object n) { found.Add((int)n); }

        public RecentKeywordTests() { PelteVio.PelteVio.RegisterEvent(ConstEventName.SearchResultUIPrefabResultNum, OnFound); }
        public override void Dispose()
        {
            PelteVio.PelteVio.UnregisterEvent(ConstEventName.SearchResultUIPrefabResultNum, OnFound);
            if (savedRecent == null) PlayerPrefs.DeleteKey(Key); else PlayerPrefs.SetString(Key, savedRecent);
            AppRunData.SearchCity = AppRunData.SearchKeyword = AppRunData.SearchCityId = string.Empty;
            HouseSearchResultManager.search_area_id = HouseSearchResultManager.search_area_name = string.Empty;
            base.Dispose();
        }

        [Fact]
        public void ClickedRecentSearchRunsAgainAndComesFirst()
        {
            PlayerPrefs.SetString(Key, "北京/两室\n上海/滨江");
            // the search screen with two recent-search texts, and its result screen (hidden until a search)
            GameObject screen = UI.Ui.Root("SearchUIPrefab");
            var search = screen.AddComponent<HouseSearchUIManager>();
            var texts = new List<Text>();
            foreach (string n in new[] { "Recent0", "Recent1" })
            {
                Text t = RootPrefabs.Node<Text>(n, screen);
                EditorScene.Set(t.gameObject.AddComponent<RecentSearchKeyWord>(), "mHouseSearchUI", search);
                texts.Add(t);
            }
            EditorScene.Set(search, "mRecentKeywordTexts", texts);
            GameObject resultGo = RootPrefabs.Node("SearchResultUIPrefab", screen);
            resultGo.SetActive(false);
            var result = resultGo.AddComponent<HouseSearchResultManager>();
            foreach (var (f, t) in new[] { ("mCityText", typeof(Text)), ("mKeywordText", typeof(Text)), ("mSearchResultNoticesText", typeof(Text)),
                ("mInputSearchField", typeof(InputField)), ("mSearchButton", typeof(Button)), ("m_ScrollRect", typeof(ScrollRect)) })
                EditorScene.Set(result, f, RootPrefabs.Node(f, resultGo).AddComponent(t));
            var cities = RootPrefabs.Node<Dropdown>("m_pCityListDropdown", resultGo);
            cities.options = new List<Dropdown.OptionData> { new Dropdown.OptionData("北京"), new Dropdown.OptionData("上海") };
            EditorScene.Set(result, "m_pCityListDropdown", cities);
            GameObject bar = RootPrefabs.Node("Pagination", resultGo);
            var pager = bar.AddComponent<TorlaDex.Components.GalbevelUIPaginationView>();
            foreach (string b in new[] { "button_ll", "button_l_", "button_l2", "button_l1", "button_c", "button_r1", "button_r2", "button_r_", "button_rr" })
                typeof(TorlaDex.Components.GalbevelUIPaginationView).GetField(b).SetValue(pager, UI.Ui.Button(b, bar.transform));
            EditorScene.Set(result, "galbevelUIPaginationView", pager);
            EditorScene.Set(result, "uis", new List<UIInterface>());
            EditorScene.Set(search, "mSearchResultManager", result);
            screen.SetActive(true);
            Frames(2);
            Assert.Equal(new[] { "北京/两室", "上海/滨江" }, texts.Select(t => t.text));

            SearchSampleRoomsTests.Click(texts[1]);
            Until(() => found.Count == 1);
            Assert.True(resultGo.activeSelf);
            Assert.Equal(("上海", "滨江"), (AppRunData.SearchCity, AppRunData.SearchKeyword));
            Assert.Equal(1, cities.value);
            Assert.Equal(1, found[0]);      // 滨江一号 三室两厅
            Assert.Equal("上海/滨江\n北京/两室", PlayerPrefs.GetString(Key));
        }
    }
}
