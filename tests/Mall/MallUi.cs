// The design screen's left sidebar as its prefab holds it, built for the screens' code to find: the tab buttons,
// the mall panel (catalogue tree, product tiles, page bar, search box, favourites button, brand and price
// drop-downs) and the show-flat panel (search box, style drop-down, the sliding list of sample-house tiles with
// its page bar). Each part has the fields its script reads set as the prefab wires them and nothing more; it is
// built under an inactive root, so the scripts wake with their fields set when the root is activated.
using System.Linq;
using DraveVex;
using ElraNix;
using MaterialUI;
using PelteVio.UI;
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using TorlaDex.Views;
using TorsaNor.UI.collectionview;
using TorsaNor.UI.itemview;
using TorsaNor.UI.sidebar;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.Mall
{
    /// <summary>The sidebar's parts, as the tests reach them.</summary>
    class Sidebar
    {
        public GameObject Root;
        public mui_leftsidebar View;
        public mctrl_leftsidebar Control;
        public mui_sidebar_left_mall Mall;
        public mctrl_leftsidebar_mall MallControl;
        public Miao_SampleHouse ShowFlats;
        public mctrl_leftsidebar_samplehouse ShowFlatControl;

        public mui_itemview_commodity[] Tiles { get { return Mall.GetComponentsInChildren<mui_itemview_commodity>(true); } }
        public Miao_SampleHouseScoreItem[] HouseTiles { get { return ShowFlats.GetComponentsInChildren<Miao_SampleHouseScoreItem>(true); } }
        /// <summary>The catalogue tree's row of a path ("家具城-客厅").</summary>
        public TreeNodeView TreeRow(string path)
        {
            return Mall.galbevelUITreeView_catalog.content.GetComponentsInChildren<TreeNodeView>(true)
                .Single(r => r.node.GetPathString("-").TrimStart('-') == path);
        }
    }

    static class MallUi
    {
        public static readonly Sprite IconAdd = Icon("add"), IconSub = Icon("sub"), IconFurniture = Icon("jiajv"), IconLamp = Icon("dengjv");

        /// <summary>Whether a mall tile holds the product: read from its info pop-up, which is closed again.</summary>
        public static bool Holds(mui_itemview_commodity tile, string product)
        {
            Ui.Click(tile.infoButton);
            var pop = Object.FindObjectsOfType<GalbeZo.UIView.mui_furniture_infoview>().LastOrDefault();
            bool holds = pop != null && pop.content.GoodsTitle.text == product;
            if (pop != null) Ui.Click(pop.content.backMaskButton);
            Engine.Frame(1f / 60);
            return holds;
        }

        /// <summary>The whole sidebar (mui_leftsidebar with mctrl_leftsidebar), its mall and show-flat panels, under the
        /// canvas; left inactive when wake is false.</summary>
        public static Sidebar Build(Transform canvas, int tiles = 2, bool wake = true)
        {
            var s = new Sidebar();
            s.Root = Ui.Root("leftsidebar");
            s.Root.transform.SetParent(canvas, false);
            s.View = s.Root.AddComponent<mui_leftsidebar>();
            s.View.galbevel_mallButton = Ui.Button("galbevel_mallButton", s.Root.transform, "商城");
            s.View.galbevel_yangbanjian_Button = Ui.Button("galbevel_yangbanjian_Button", s.Root.transform, "样板间");
            s.View.detector = Ui.Panel("detector", s.Root.transform);
            Ui.Add<Image>("area", s.View.detector.transform);
            MallPanel(s, tiles);
            ShowFlatPanel(s);
            s.View.galbevel_mallPanel = s.Mall;
            s.View.galbevel_yangbanjianPanel = s.ShowFlats.gameObject.AddComponent<GalbevelUIPanel>();
            s.Control = s.Root.AddComponent<mctrl_leftsidebar>();
            s.Control.mui_ls = s.View;
            s.Control.mctrl_lm = s.MallControl;
            s.Control.mctrl_ls = s.ShowFlatControl;
            if (wake) s.Root.SetActive(true);
            return s;
        }

        static void MallPanel(Sidebar s, int tiles)
        {
            var mall = s.Mall = Ui.Add<mui_sidebar_left_mall>("galbevel_mallPanel", s.Root.transform);
            mall.button_favorites = Ui.Button("button_favorites", mall.transform, "我的收藏");
            Colours(mall.button_favorites.gameObject, mall.button_favorites.imageView);
            mall.galbevelUITreeView_catalog = Tree(mall.transform);
            var grid = mall.mui_collectionview_commodity = Ui.Add<mui_collectionview_commodity>("collectionview", mall.transform);
            grid.LocalPosition = new Vector2(-700, 0); // at the screen's left, clear of the rest
            for (int i = 0; i < tiles; i++) Tile(grid.transform, i).LocalPosition = new Vector2(0, 65 * (tiles - 1) - 130 * i);
            mall.galbevelUIPaginationView = T3Pager(mall.transform); // its pages count from 1, as the mall's offsets do
            mall.searchButton = Ui.Button("searchButton", mall.transform, "搜索");
            mall.inputSearchInfo = Ui.Add<InputField>("inputSearchInfo", mall.transform);
            mall.icon_add = IconAdd;
            mall.icon_sub = IconSub;
            mall.icon_jiajv = IconFurniture;
            mall.icon_dengjv = IconLamp;
            foreach (string n in new[] { "dimian", "qiangmian", "chuanglian", "zhuangshilei", "shenghuolei" })
                typeof(mui_sidebar_left_mall).GetField("icon_" + n).SetValue(mall, Icon(n));

            var control = s.MallControl = mall.gameObject.AddComponent<mctrl_leftsidebar_mall>();
            control.leftsidebar_galbevel = mall;
            control.brands = Drop("brands", mall.transform);
            control.prices = Drop("prices", mall.transform);
        }

        /// <summary>A product tile: its icon (the drag starts there), favourite and info buttons, the two favourite icons.</summary>
        public static mui_itemview_commodity Tile(Transform grid, int i)
        {
            var tile = Ui.Add<mui_itemview_commodity>("tile" + i, grid);
            tile.iconview = Ui.Add<Image>("icon", tile.transform);
            tile.favoriteButton = Ui.Node("favoriteButton", tile.transform, typeof(Image)).AddComponent<Button>();
            tile.infoButton = Ui.Node("infoButton", tile.transform, typeof(Image)).AddComponent<Button>();
            tile.favoriteButton.image = tile.favoriteButton.GetComponent<Image>();
            tile.favoriteButton.image.rectTransform.anchoredPosition = new Vector2(40, 40);
            tile.favoriteButton.image.rectTransform.sizeDelta = new Vector2(20, 20);
            tile.infoButton.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(40, -40);
            tile.infoButton.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
            tile.icon_isfaved = Ui.Add<VectorImage>("icon_isfaved", tile.favoriteButton.transform);
            tile.icon_nofaved = Ui.Add<VectorImage>("icon_nofaved", tile.favoriteButton.transform);
            foreach (Graphic icon in new Graphic[] { tile.icon_isfaved, tile.icon_nofaved })
            {
                icon.rectTransform.anchorMin = Vector2.zero;
                icon.rectTransform.anchorMax = Vector2.one;
                icon.rectTransform.sizeDelta = Vector2.zero;
            }
            return tile;
        }

        /// <summary>The catalogue tree: rows of three layers (each a coloured background, an icon and a label).</summary>
        static MiaoUITreeView Tree(Transform parent)
        {
            var tree = Ui.Add<MiaoUITreeView>("catalog", parent);
            tree.content = Ui.Panel("content", tree.transform);
            GameObject templates = Ui.Node("templates", tree.transform);
            templates.SetActive(false);
            tree.template_itemviews = new TreeNodeView[4];
            for (int layer = 1; layer < 4; layer++)
            {
                var t = tree.template_itemviews[layer] = Ui.Add<TreeNodeView>("layer" + layer, templates.transform);
                t.Size = new Vector2(200, 30);
                Colours(t.gameObject, t.gameObject.AddComponent<Image>());
                t.item_icon = Ui.Add<GalbevelUIImage>("icon", t.transform);
                t.item_icon.imageView = t.item_icon.gameObject.AddComponent<Image>();
                t.item_text = Ui.Add<GalbevelUILabel>("label", t.transform);
                t.item_text.textView = Ui.Add<Text>("Text", t.item_text.transform);
            }
            return tree;
        }

        static void Colours(GameObject go, Graphic background)
        {
            var c = go.AddComponent<ChangeColorEffect>();
            c.clickColor_positive = Color.white;
            c.clickColor_negative = Color.gray;
            c.images = new Graphic[] { background };
        }

        /// <summary>The nine-button page bar (its pages count from 0).</summary>
        public static GalbevelUIPaginationView Pager(Transform parent)
        {
            var bar = Ui.Add<GalbevelUIPaginationView>("pagination", parent);
            foreach (string b in new[] { "button_ll", "button_l_", "button_l2", "button_l1", "button_c", "button_r1", "button_r2", "button_r_", "button_rr" })
                typeof(GalbevelUIPaginationView).GetField(b).SetValue(bar, Ui.Button(b, bar.transform));
            return bar;
        }

        static Dropdown Drop(string name, Transform parent)
        {
            var d = Ui.Add<Dropdown>(name, parent);
            d.captionText = Ui.Add<Text>("Label", d.transform);
            return d;
        }

        /// <summary>The show-flat panel: search box and button, style drop-down, and the sliding list (ControlMove) of
        /// two containers of six tiles with its t3 page bar, grid and scrollbar.</summary>
        static void ShowFlatPanel(Sidebar s)
        {
            GameObject panel = Ui.Node("galbevel_yangbanjianPanel", s.Root.transform);
            var sh = s.ShowFlats = panel.AddComponent<Miao_SampleHouse>();
            sh.search_SampleHouseInfo_InputField = Ui.Add<InputField>("search", panel.transform);
            sh.search_SampleHouseInfo_Button = Ui.Node("searchButton", panel.transform, typeof(Image)).AddComponent<Button>();
            sh.search_SampleHouseInfo_style = Drop("style", panel.transform);

            GameObject list = Ui.Node("list", panel.transform);
            var move = sh.control_SampleHouseInfo_Switch = list.AddComponent<ControlMove>();
            move._grid = Ui.Node("grid", list.transform);
            move.currentItem = Ui.Node("currentItem", move._grid.transform);
            move.cacheItem = Ui.Node("cacheItem", move._grid.transform);
            move.cacheItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, 0);
            for (int i = 0; i < 6; i++) { HouseTile(move.currentItem.transform, i); HouseTile(move.cacheItem.transform, i); }
            move.itemTemplate_Prefab = Ui.Node("itemTemplate", list.transform).GetComponent<RectTransform>();
            move.itemTemplate_Prefab.sizeDelta = new Vector2(347, 260);
            move.scrollbar = Ui.Add<Scrollbar>("scrollbar", list.transform);
            move.mPagino = T3Pager(list.transform);

            var control = s.ShowFlatControl = panel.AddComponent<mctrl_leftsidebar_samplehouse>();
            control.miao_SampleHouse = sh;
        }

        /// <summary>A sample-house tile: the whole tile a button, its picture, index label, tooltip, favourite button
        /// and icons, and the two download buttons (the old one with its download-state panel).</summary>
        static void HouseTile(Transform parent, int i)
        {
            GameObject go = Ui.Node("house" + i, parent, typeof(Image), typeof(Button));
            Ui.Add<Text>("Text", go.transform);
            var t = go.AddComponent<Miao_SampleHouseScoreItem>();
            t.image = go.GetComponent<Image>();
            t.favoriteButton = Ui.Node("favoriteButton", go.transform, typeof(Image)).AddComponent<Button>();
            t.icon_favoriteed = Ui.Node("icon_favoriteed", t.favoriteButton.transform);
            t.icon_nofavoriteed = Ui.Node("icon_nofavoriteed", t.favoriteButton.transform);
            t.panel_tooltip = Ui.Node("tooltip", go.transform);
            t.text_tooltip = Ui.Add<Text>("text", t.panel_tooltip.transform);
            t.downloader_now = Ui.Node("downloader_now", go.transform, typeof(Image)).AddComponent<Button>();
            t.downloader_old = Ui.Node("downloader_old", go.transform);
            var state = t.downloader_old.AddComponent<HouseDesignDownloadState>();
            state.m_DownloadButton = Ui.Node("download", t.downloader_old.transform, typeof(Image), typeof(Button));
            state.mDownloadContainter = Ui.Node("loaded", t.downloader_old.transform, typeof(Image), typeof(Button));
            state.m_DownloadProgressObj = Ui.Node("progress", t.downloader_old.transform);
            state.mDownloadProgressImage = state.m_DownloadProgressObj.AddComponent<Image>();
            state.m_DesignButton = Ui.Node("design", t.downloader_old.transform);
        }

        public static GalbevelUIPaginationView_t3_f14 T3Pager(Transform parent)
        {
            var bar = Ui.Add<GalbevelUIPaginationView_t3_f14>("pagination", parent);
            foreach (string b in new[] { "page_start", "page_end", "page_last", "page_next", "page_current_l", "page_current_c", "page_current_r" })
            {
                GameObject go = Ui.Node(b, bar.transform, typeof(Image), typeof(Button), typeof(LayoutElement), typeof(Outline));
                Ui.Add<Text>("Text", go.transform);
                Ui.Add<Image>("Image", go.transform);
                typeof(GalbevelUIPaginationView_t3_f14).GetField(b).SetValue(bar, go);
            }
            return bar;
        }

        static Sprite Icon(string name)
        {
            var s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            s.name = name;
            return s;
        }
    }
}
