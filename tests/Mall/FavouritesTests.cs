// The favourites screen (mctrl_myfavorites with mctrl_myfavorites_samplehouse and _furniture over
// mui_myfavorites_view): it opens on the favourite sample houses, a page at a time with the previous and next
// buttons enabled where there is a page, each tile offering its floor plan's scene bundle; the furniture tab lists
// the favourite products, each with its info pop-up and a delete button; a delete refreshes the sidebar's mall
// (Api.Refresh_UI_leftsidebar) and the mall's favourite buttons refresh the list (Api.Refresh_UI_myfavorites). The
// user marks two sample houses and three products first, through the client.
using System.Collections.Generic;
using System.Linq;
using ElraNix;
using GalbeZo.UIView;
using MelviVex;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mall
{
    public class FavouritesTests : MallRun
    {
        readonly GameObject screen;
        readonly mui_myfavorites_view view;

        public FavouritesTests()
        {
            StartMain();
            Tests.TitleBar.SignIn();
            foreach (string id in new[] { "101", "102" }) AutoInterface.SetSampleHouseFavoriteState(id, true);
            foreach (string product in new[] { "501", "502", "503" }) AutoInterface.SetCommodityFavoriteState(product, true);

            // the screen, opened through the title bar (loaded by the name PathConst.MyFavorPanelPrefab)
            screen = Tests.TitleBar.Open(PelteVio.PathConst.MyFavorPanelPrefab);
            view = screen.GetComponent<mui_myfavorites_view>();
            Frames(1);
        }

        HouseDesignDownloadState HouseTile { get { return view.mui_samplehouse_gridview.FindItemView(0).btn_download_old.GetComponent<HouseDesignDownloadState>(); } }

        /// <summary>The floor plan whose scene bundle the shown house tile's download button fetches.</summary>
        string PlanOfTheHouseShown()
        {
            Ui.Click(HouseTile.m_DownloadButton.GetComponent<Button>());
            string plan = ModelManager.instance.modelManagerDict.Keys.SingleOrDefault();
            ModelManager.instance.modelManagerDict.Clear();
            return plan;
        }

        /// <summary>The products the shown furniture tiles hold, read from their info pop-ups.</summary>
        string[] Products()
        {
            var names = new List<string>();
            foreach (var item in view.mui_furniture_gridview.FindAllDisplayedItemView())
            {
                Ui.Click(item.btn_info);
                mui_furniture_infoview pop = Object.FindObjectsOfType<mui_furniture_infoview>().LastOrDefault();
                names.Add(pop == null ? null : pop.content.GoodsTitle.text);
                if (pop != null) Ui.Click(pop.content.backMaskButton);
                Frames(1);
            }
            return names.ToArray();
        }

        [Fact]
        public void ItOpensOnTheSampleHousesAPageAtATimeAndTheFurnitureTabListsTheProducts()
        {
            Until(() => !view.btn_previous.interactable && view.btn_next.interactable && HouseTile.gameObject.activeSelf, "the first sample house");
            Assert.True(view.line_mysamplehouse.gameObject.activeSelf);
            Assert.False(view.line_myfurniture.gameObject.activeSelf);
            Assert.False(view.btn_previous.interactable);
            Until(() => PlanOfTheHouseShown() == "placeholder/plan_11.assetBundle", "its floor plan offered");

            Ui.Click(view.btn_mysamplehouse);   // the tab shown, pressed again: a next still turns one page
            Ui.Click(view.btn_next);
            Until(() => view.btn_previous.interactable && !view.btn_next.interactable, "the second page");
            Until(() => PlanOfTheHouseShown() == "placeholder/plan_12.assetBundle", "the second house's floor plan offered");

            Ui.Click(view.btn_myfurniture);
            Ui.Click(view.btn_myfurniture);
            Assert.True(view.line_myfurniture.gameObject.activeSelf);
            Assert.False(view.mui_samplehouse_gridview.gameObject.activeSelf);
            Until(() => Products().SequenceEqual(new[] { "实木双人床", "布艺三人沙发" }), "the favourite products");
            Ui.Click(view.btn_next);
            Until(() => Products().SequenceEqual(new[] { "皮质单人沙发" }), "the last product");
            Assert.False(view.btn_next.interactable);
        }

        [Fact]
        public void DeletingAProductTakesItOffAndTheMallBesideItAndTheMallsMarksComeBack()
        {
            // the sidebar's mall open beside the favourites, its first tile the bed, marked
            Sidebar s = MallUi.Build();
            Frames(2);
            Ui.Click(s.View.galbevel_mallButton);
            Until(() => MallUi.Holds(s.Tiles[0], "实木双人床") && s.Tiles[0].icon_isfaved.gameObject.activeSelf, "the mall listed");

            Ui.Click(view.btn_myfurniture);
            Until(() => Products().SequenceEqual(new[] { "实木双人床", "布艺三人沙发" }), "the favourite products");
            Ui.Click(view.mui_furniture_gridview.FindItemView(0).btn_delete);
            Until(() => Products().SequenceEqual(new[] { "布艺三人沙发", "皮质单人沙发" }), "the bed taken off");
            Assert.False(AutoInterface.GetCommodityFavoriteState("501"));
            Until(() => s.Tiles[0].icon_nofaved.gameObject.activeSelf, "the mall's tile unmarked too");

            // the bed marked again in the mall: the favourites list follows, the latest last
            Ui.Click(s.Tiles[0].favoriteButton);
            Until(() => s.Tiles[0].icon_isfaved.gameObject.activeSelf, "marked in the mall");
            Until(() => view.btn_next.interactable, "the favourites refreshed: a second page");
            Ui.Click(view.btn_next);
            Until(() => Products().SequenceEqual(new[] { "实木双人床" }), "the bed back in the favourites");
        }

        [Fact]
        public void TheInfoButtonShowsOnePopUpThatGoesWithTheScreen()
        {
            Ui.Click(view.btn_myfurniture);
            Until(() => Products().SequenceEqual(new[] { "实木双人床", "布艺三人沙发" }), "the favourite products");
            Input.mousePosition = new Vector3(Screen.width - 100, 500, 0);
            Ui.Click(view.mui_furniture_gridview.FindItemView(1).btn_info);
            Ui.Click(view.mui_furniture_gridview.FindItemView(1).btn_info);
            Frames(1);
            Assert.Equal("furniture_info_view_left_down(Clone)", Object.FindObjectsOfType<mui_furniture_infoview>().Single().name);
            Assert.Single(Object.FindObjectsOfType<mui_myfavorites_furniture_infoview>());

            Object.Destroy(screen); // the screen closed with its pop-up open
            Frames(2);
            Assert.Empty(Object.FindObjectsOfType<mui_myfavorites_furniture_infoview>());
        }
    }
}
