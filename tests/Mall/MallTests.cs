// Jobs 30, 26 and 27: the furniture mall of the sidebar (mctrl_leftsidebar_mall over mui_sidebar_left_mall). Opening
// it fills the catalogue tree (category icons on the top level) and lists the furniture; a catalogue row lists
// its products and fills the brand and price drop-downs, which filter; the page bar, the search box, the
// favourites button and each tile's favourite and info buttons. A tile (mui_itemview_commodity) downloads its
// icon and shows whether the product is a favourite. What a tile shows is read from its info pop-up.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using GalbeZo.UIView;
using MelviVex;
using Tests.UI;
using TorsaNor.UI.itemview;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mall
{
    public class MallTests : MallRun
    {
        static readonly string[] FirstPage = { "实木双人床", "布艺三人沙发" };

        Sidebar OpenMall()
        {
            StartMain();
            Sidebar s = MallUi.Build();
            Frames(2);
            int errors = Errors;
            Ui.Click(s.View.galbevel_mallButton);
            Until(() => Shown(s).SequenceEqual(FirstPage), "the furniture listed");
            Assert.Equal(errors, Errors); // its tiles were shown before the first page came, and waited for it
            return s;
        }

        /// <summary>The products the shown tiles hold, each read from the tile's info pop-up (then closed).</summary>
        static string[] Shown(Sidebar s)
        {
            var names = new List<string>();
            foreach (mui_itemview_commodity tile in s.Tiles.Where(t => t.gameObject.activeSelf))
            {
                Ui.Click(tile.infoButton);
                mui_furniture_infoview pop = Object.FindObjectsOfType<mui_furniture_infoview>().LastOrDefault();
                names.Add(pop == null ? null : pop.content.GoodsTitle.text);
                if (pop != null) Ui.Click(pop.content.backMaskButton);
                Frames(1);
            }
            return names.ToArray();
        }

        static void Page(Sidebar s, string button)
        {
            var bar = (TorlaDex.Views.GalbevelUIPaginationView_t3_f14)s.Mall.galbevelUIPaginationView;
            Ui.Click(((GameObject)bar.GetType().GetField(button).GetValue(bar)).GetComponent<Button>());
        }

        [Fact]
        public void TheMallListsTheFurnitureAndACatalogueRowListsItsProductsFilteredByBrand()
        {
            Sidebar s = OpenMall();
            Assert.Equal(2, s.Mall.galbevelUIPaginationView.MaxPageNumber);

            // the catalogue tree from the server, its top level with the category icons
            var tree = s.Mall.galbevelUITreeView_catalog;
            Assert.Equal(new[] { "家具城", "灯具", "墙纸", "地面", "踢脚线", "装饰类", "窗帘" }, tree.RootNode.children.Select(n => n.text));
            Assert.Same(s.Mall.icon_jiajv, s.TreeRow("家具城").icon_close);
            Assert.Same(s.Mall.icon_dengjv, s.TreeRow("灯具").icon_open);
            Assert.Same(s.Mall.icon_add, s.TreeRow("家具城-客厅").icon_close);
            Assert.Same(s.Mall.icon_sub, s.TreeRow("家具城-客厅").icon_open);
            Assert.Null(s.TreeRow("家具城-客厅-沙发").icon_close);

            Ui.Click(s.TreeRow("家具城"));
            Ui.Click(s.TreeRow("家具城-客厅"));
            Ui.Click(s.TreeRow("家具城-客厅-沙发"));
            Until(() => s.MallControl.brands.options.Count == 3, "brands of the sofas");
            Assert.Equal(new[] { "全部", "顾家", "芝华仕" }, s.MallControl.brands.options.Select(o => o.text));
            Assert.Equal(new[] { "全部", "5000-8000", "3000-5000" }, s.MallControl.prices.options.Select(o => o.text));
            Until(() => Shown(s).SequenceEqual(new[] { "布艺三人沙发", "皮质单人沙发" }), "the sofas listed");
            Assert.Equal(1, s.Mall.galbevelUIPaginationView.MaxPageNumber);

            s.MallControl.brands.value = 2;
            Until(() => Shown(s).SequenceEqual(new[] { "皮质单人沙发" }), "only the 芝华仕 sofa");
            s.MallControl.brands.value = 0;
            Until(() => Shown(s).SequenceEqual(new[] { "布艺三人沙发", "皮质单人沙发" }), "both sofas again");
        }

        [Fact]
        public void PagesAndTheSearchBoxListOtherProducts()
        {
            Sidebar s = OpenMall();
            Page(s, "page_next");
            Until(() => Shown(s).SequenceEqual(new[] { "皮质单人沙发", "圆形茶几" }), "the second page");
            Page(s, "page_start");
            Until(() => Shown(s).SequenceEqual(FirstPage), "the first page again");

            s.Mall.inputSearchInfo.text = "沙发";
            Ui.Click(s.Mall.searchButton);
            Until(() => Shown(s).SequenceEqual(new[] { "布艺三人沙发", "皮质单人沙发" }), "the sofas found");
            Assert.Equal(1, s.Mall.galbevelUIPaginationView.MaxPageNumber);
        }

        [Fact]
        public void ATilesFavouriteButtonMarksTheProductAndTheFavouritesButtonListsTheMarked()
        {
            Sidebar s = OpenMall();
            mui_itemview_commodity bed = s.Tiles[0];
            Assert.True(bed.icon_nofaved.gameObject.activeSelf);
            Ui.Click(bed.favoriteButton);
            Until(() => bed.icon_isfaved.gameObject.activeSelf, "marked");
            Assert.False(bed.icon_nofaved.gameObject.activeSelf);
            Assert.True(AutoInterface.GetCommodityFavoriteState("501"));
            Ui.Click(bed.favoriteButton);
            Until(() => bed.icon_nofaved.gameObject.activeSelf, "unmarked");
            Assert.False(AutoInterface.GetCommodityFavoriteState("501"));

            AutoInterface.SetCommodityFavoriteState("503", true);
            Ui.Click(s.Mall.button_favorites);
            Until(() => Shown(s).SequenceEqual(new[] { "皮质单人沙发" }), "my favourites listed");
            Assert.True(s.Tiles[0].icon_isfaved.gameObject.activeSelf);
        }

        [Fact]
        public void TheInfoButtonShowsTheProductInOnePopUpThatOpensWhereThereIsRoom()
        {
            Sidebar s = OpenMall();
            Input.mousePosition = new Vector3(300, 100, 0);
            Ui.Click(s.Tiles[1].infoButton);
            Ui.Click(s.Tiles[1].infoButton);
            Frames(1);
            mui_furniture_infoview pop = Object.FindObjectsOfType<mui_furniture_infoview>().Single();
            Assert.Single(Object.FindObjectsOfType<mui_myfavorites_furniture_infoview>()); // the first one is gone, not only its script
            Assert.Equal("furniture_info_view_right_up(Clone)", pop.name);
            var c = pop.content;
            Assert.Equal(new[] { "布艺三人沙发", "5" }, new[] { c.GoodsTitle.text, c.InventoryNo.text });

            // too near the top of the screen: it opens downwards; a click on its back mask closes it
            Ui.Click(c.backMaskButton);
            Input.mousePosition = new Vector3(300, Screen.height - 100, 0);
            Ui.Click(s.Tiles[1].infoButton);
            Frames(1);
            Assert.Equal("furniture_info_view_right_down(Clone)", Object.FindObjectsOfType<mui_furniture_infoview>().Single().name);
        }

        [Fact]
        public void ATileShowsItsIconOrTheErrorPictureAndWhetherItIsAFavourite()
        {
            Sidebar s = OpenMall(); // the scene's sidebar on the mall, its tiles listed
            mui_itemview_commodity tile = s.Tiles[0];

            // a picture of 16 x 16 (uploaded to the stand-in, which serves it back) is shown as it is
            string url;
            using (var http = new HttpClient())
            using (var form = new MultipartFormDataContent())
            {
                form.Add(new StringContent(AutoInterface.GetToken().token), "-token");
                form.Add(new ByteArrayContent(Png(16, 16)), "file", "icon.png");
                string reply = http.PostAsync(BaseUrl + "v1707/file/upload", form).Result.Content.ReadAsStringAsync().Result;
                url = (string)Newtonsoft.Json.Linq.JObject.Parse(reply)["data"]["url"];
            }
            tile.SetUIData(url, true);
            Assert.True(tile.icon_isfaved.gameObject.activeSelf);
            Assert.False(tile.icon_nofaved.gameObject.activeSelf);
            Until(() => tile.iconview.sprite != null, "icon shown");
            Assert.Equal(16, tile.iconview.sprite.texture.width);
            Assert.Equal(Color.white, tile.iconview.color);
            Sprite icon = tile.iconview.sprite;
            Texture2D picture = icon.texture;

            // the stand-in's blank picture (1 x 1) is no icon: the error picture, greyed; the icon before it is let go
            tile.SetUIData(BaseUrl + "placeholder/goods_501.png", false);
            Until(() => tile.iconview.color == Color.gray, "error picture");
            Assert.True(tile.icon_nofaved.gameObject.activeSelf);
            Assert.True(icon == null && picture == null, "the earlier icon and its picture destroyed");
        }

        /// <summary>A PNG header of the given size (the image data is not needed to tell its size).</summary>
        static byte[] Png(int w, int h)
        {
            var b = new byte[33];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
            b[19] = (byte)w;
            b[23] = (byte)h;
            return b;
        }
    }
}
