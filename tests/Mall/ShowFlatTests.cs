// The show-flat browser of the sidebar (mctrl_leftsidebar_samplehouse over Miao_SampleHouse). At its start it
// fills the style drop-down ("不限" and the server's hot styles) and lists the popular sample houses, one a tile
// (name and area as its tooltip, its favourite mark, the download button of its floor plan's scene bundle); a
// style lists only that style's houses, a keyword typed in the search box only the houses whose name holds it; a
// tile's favourite button marks the house on the server. The design scene's model and house-design managers are
// there, as the download buttons ask them for the bundle's state.
using System.Linq;
using ElraNix;
using MelviVex;
using Tests.UI;
using UnityEngine;
using Xunit;

namespace Tests.Mall
{
    public class ShowFlatTests : MallRun
    {
        readonly Sidebar s;

        public ShowFlatTests()
        {
            StartMain();
            s = MallUi.Build();
        }

        string[] Tooltips() { return s.HouseTiles.Where(t => t.Index >= 6 && t.gameObject.activeSelf).OrderBy(t => t.Index).Select(t => t.text_tooltip.text).ToArray(); }

        [Fact]
        public void TheHotShowFlatsAreListedWithTheirStylesAndAStyleListsOnlyItsHouses()
        {
            Until(() => Tooltips().Length == 2, "the show-flats listed");
            Assert.Equal(new[] { "现代两室   86㎡  ", "北欧三室   120㎡  " }, Tooltips());
            var style = s.ShowFlats.search_SampleHouseInfo_style;
            Assert.Equal(new[] { "不限", "现代", "北欧", "中式" }, style.options.Select(o => o.text));
            Assert.Equal("风格选择", style.captionText.text);

            // each tile: not a favourite yet, and its floor plan's scene bundle offered for download
            foreach (Miao_SampleHouseScoreItem tile in s.HouseTiles.Where(t => t.Index == 6 || t.Index == 7))
            {
                Assert.True(tile.icon_nofavoriteed.activeSelf);
                Assert.True(tile.downloader_old.activeSelf);
                Assert.True(tile.downloader_old.GetComponent<HouseDesignDownloadState>().m_DownloadButton.activeSelf);
                Assert.False(tile.downloader_now.gameObject.activeSelf);
            }

            style.value = 2;
            Until(() => Tooltips().SequenceEqual(new[] { "北欧三室   120㎡  " }), "only the 北欧 house");
            style.value = 0;
            Until(() => Tooltips().Length == 2, "any style again");
        }

        [Fact]
        public void AKeywordTypedInTheSearchBoxListsOnlyTheHousesNamedByIt()
        {
            Until(() => Tooltips().Length == 2, "the show-flats listed");
            Ui.Click(s.ShowFlats.search_SampleHouseInfo_InputField);
            s.ShowFlats.search_SampleHouseInfo_InputField.text = "两室";
            Ui.Click(s.ShowFlats.search_SampleHouseInfo_Button);
            Until(() => Tooltips().SequenceEqual(new[] { "现代两室   86㎡  " }), "only the house named by the keyword");

            s.ShowFlats.search_SampleHouseInfo_InputField.text = "";
            Ui.Click(s.ShowFlats.search_SampleHouseInfo_Button);
            Until(() => Tooltips().Length == 2, "every house again");
        }

        [Fact]
        public void ATilesFavouriteButtonMarksTheHouseOnTheServer()
        {
            Until(() => Tooltips().Length == 2, "the show-flats listed");
            Miao_SampleHouseScoreItem second = s.HouseTiles.Single(t => t.Index == 7);
            Ui.Click(second.favoriteButton);
            Until(() => second.icon_favoriteed.activeSelf, "marked");
            Assert.False(second.icon_nofavoriteed.activeSelf);
            Assert.True(AutoInterface.GetSampleHouseFavoriteState("102"));
            Assert.False(AutoInterface.GetSampleHouseFavoriteState("101"));

            Ui.Click(second.favoriteButton);
            Until(() => second.icon_nofavoriteed.activeSelf, "unmarked");
            Assert.False(AutoInterface.GetSampleHouseFavoriteState("102"));
        }
    }
}
