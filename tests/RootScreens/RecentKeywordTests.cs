// A recent search ("city/keyword" text with RecentSearchKeyWord) on the floor-plan search screen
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
            // the search screen, opened through the title bar, with its two recent-search texts and its result screen
            GameObject screen = TitleBar.Open(PathConst.SearchUIPrefab);
            List<Text> texts = screen.GetComponentsInChildren<RecentSearchKeyWord>(true).Select(r => r.GetComponent<Text>()).ToList();
            GameObject resultGo = screen.transform.Find(PathConst.SearchResultUIPrefab).gameObject;
            Dropdown cities = resultGo.GetComponentInChildren<Dropdown>(true);
            Until(() => cities.options.Count == 4);   // the server's cities
            Assert.Equal(new[] { "北京/两室", "上海/滨江" }, texts.Select(t => t.text));

            SearchSampleRoomsTests.Click(texts[1]);
            Until(() => found.Count == 1);
            Assert.True(resultGo.activeSelf);
            Assert.Equal(("上海", "滨江"), (AppRunData.SearchCity, AppRunData.SearchKeyword));
            Assert.Equal("上海", cities.options[cities.value].text);
            Assert.Equal(1, found[0]);      // 滨江一号 三室两厅
            Assert.Equal("上海/滨江\n北京/两室", PlayerPrefs.GetString(Key));
        }
    }
}
