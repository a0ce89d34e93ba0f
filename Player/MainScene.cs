// The main scene's layout ("empty"), as the scene would hold it beyond its table roots: the viewer (TransMove, put
// in the house by the design) with the main camera (the 3D view, with the panoramas' 360 camera) at its eyes, and
// the view manager's bird's-eye camera, the touch-control object the UI manager shows and hides, the full
// view (panorama camera and sphere), the event system with the mouse input module, the house design manager's root
// (under its kept object, so a house placed in it outlives the reload of "empty" that the design's own load asks
// for), the UI manager's main canvas, the main screen's prefab holder, the cart page that a refused single-product
// order closes, and the design mode's operation panel (VRRoomMainUI2.mOperaiontPanel, over the screen) with the left
// sidebar at the screen's left edge: tab buttons, the mall panel (catalogue tree, product tiles, page bar, search box,
// favourites button, brand and price drop-downs) and the show-flat panel (search box, style drop-down, sliding list
// of sample-house tiles). Each part has the fields its script reads set as the scene wires them and nothing more;
// the sidebar is built under an inactive object, so its scripts wake with their fields set.
using System.Reflection;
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
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void WireMain()
        {
            // the viewer: the first-person object that walks the house (TransMove) with the main camera at its eyes,
            // and the 360 camera on the main camera for panoramas
            var viewer = new GameObject("FirstPerson");
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.SetParent(viewer.transform, false);
            Camera main = camera.AddComponent<Camera>();
            camera.AddComponent<LSToolKit.LS360VRCamera>().targetCamera = main;
            Field(UIManager.instance, "m_TransMove").SetValue(UIManager.instance, viewer.AddComponent<TransMove>());
            UIManager.instance.m_FirstPersonPrefab = viewer;
            // the camera views the design switches between: the 3D view is the main camera
            Field(SViewManage.instance, "m_D3Camera").SetValue(SViewManage.instance, main);
            Field(SViewManage.instance, "m_BirdViewCamera").SetValue(SViewManage.instance, new GameObject("BirdViewCamera").AddComponent<Camera>());
            // the 3D view's gesture object: a right-button drag turns the main camera
            UIManager.instance.m_EasyTouch = new GameObject("EasyTouch");
            UIManager.instance.m_EasyTouch.AddComponent<EasyTouch>().view = camera.transform;
            // the full view (panorama): its camera and the sphere it shows the picture on
            var full = new GameObject("FullView").AddComponent<FullView>();
            GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            sphere.transform.SetParent(full.transform, false);
            sphere.GetComponent<Renderer>().material = new Material(Shader.Find("Standard"));
            Field(full, "m_pFullViewCamera").SetValue(full, new GameObject("FullViewCamera").AddComponent<Camera>());
            Field(full, "m_pRenderer").SetValue(full, sphere.GetComponent<Renderer>());
            UIManager.instance.m_FullView = full;
            var events = new GameObject("EventSystem");
            events.AddComponent<StandaloneInputModule>();
            events.AddComponent<EventSystem>();

            // the design's house hangs under the manager's root, which stays with the manager across loads
            HouseDesignManager design = HouseDesignManager.instance;
            design.firstPersonPrefab = viewer;
            design.mainCameraObject = camera;
            if (Field(design, "root").GetValue(design) == null)
            {
                var root = new GameObject("root");
                root.transform.SetParent(design.transform, false);
                Field(design, "root").SetValue(design, root);
            }

            Transform canvas = GameObject.Find("UICanvas").transform;
            APIConnection.instance.m_CartUI = Node("CartUI", canvas);
            UIManager.instance.m_pMainCanvas = canvas.gameObject;
            PelteVio.GalbevelUIManager.Instance.LoadUI(PelteVio.PathConst.MainUI, PelteVio.CanvasType.normalUICanvas);
            // the design mode's operation panel (UIManager.gotoDesign shows it), with the left sidebar; a load of the
            // scene in design mode (the design's own reload) finds it shown, as the main screen keeps it
            GameObject operation = Node("OperationPanel", canvas);
            operation.SetActive(false);
            // it spans the screen, so that its parts stand at the screen's edges, clear of the 3D view
            Fill(operation.transform);
            LeftSidebar(operation.transform).SetActive(true);
            VRRoomMainUI2.instance.mOperaiontPanel = operation;
            if (VRRoomMainUI2.instance.MInterfaceMode == InterfaceMode.DesignMode) operation.SetActive(true);
        }

        static FieldInfo Field(object script, string name)
        {
            return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>The sidebar (mui_leftsidebar with mctrl_leftsidebar) with its mall and show-flat panels, inactive.</summary>
        static GameObject LeftSidebar(Transform canvas)
        {
            GameObject root = Node("leftsidebar", canvas);
            root.SetActive(false);
            // at the screen's left edge, 400 px wide and the screen's height: shown at x 0, slid out to -400 (mui_leftsidebar)
            Place(root.transform, new Vector2(0, 0.5f), Vector2.zero, new Vector2(400, 1080));
            var view = root.AddComponent<mui_leftsidebar>();
            view.galbevel_mallButton = Button("galbevel_mallButton", root.transform, "商城");
            view.galbevel_yangbanjian_Button = Button("galbevel_yangbanjian_Button", root.transform, "样板间");
            // the two tabs side by side along the sidebar's top
            Place(view.galbevel_mallButton.transform, Placeholders.Centre, new Vector2(-100, 510), new Vector2(180, 40));
            Place(view.galbevel_yangbanjian_Button.transform, Placeholders.Centre, new Vector2(100, 510), new Vector2(180, 40));
            // the strip the pointer brings the sidebar back over: at the middle of its right edge, on screen while it is slid out
            view.detector = Add<GalbevelUIPanel>("detector", root.transform);
            view.detector.LocalPosition = new Vector2(210, 0);
            Add<Image>("area", view.detector.transform).rectTransform.sizeDelta = new Vector2(20, 400);
            var mall = MallPanel(root.transform);
            var showFlats = ShowFlatPanel(root.transform);
            view.galbevel_mallPanel = mall;
            view.galbevel_yangbanjianPanel = showFlats.gameObject.AddComponent<GalbevelUIPanel>();
            var control = root.AddComponent<mctrl_leftsidebar>();
            control.mui_ls = view;
            control.mctrl_lm = mall.GetComponent<mctrl_leftsidebar_mall>();
            control.mctrl_ls = showFlats.GetComponent<mctrl_leftsidebar_samplehouse>();
            return root;
        }

        static mui_sidebar_left_mall MallPanel(Transform parent)
        {
            var mall = Add<mui_sidebar_left_mall>("galbevel_mallPanel", parent);
            Fill(mall.transform);   // it spans the sidebar: its parts stand from the sidebar's centre
            mall.button_favorites = Button("button_favorites", mall.transform, "我的收藏");
            Colours(mall.button_favorites.gameObject, mall.button_favorites.imageView);
            mall.galbevelUITreeView_catalog = Tree(mall.transform);
            mall.galbevelUITreeView_catalog.LocalPosition = new Vector2(0, 250); // the sidebar's upper part
            var grid = mall.mui_collectionview_commodity = Add<mui_collectionview_commodity>("collectionview", mall.transform);
            grid.LocalPosition = new Vector2(0, -200); // the sidebar's lower part, clear of the rest
            for (int i = 0; i < 2; i++) Tile(grid.transform, i).LocalPosition = new Vector2(0, 65 - 130 * i);
            mall.galbevelUIPaginationView = T3Pager(mall.transform); // its pages count from 1, as the mall's offsets do
            // the page bar at the sidebar's foot, under the tiles
            Place(mall.galbevelUIPaginationView.transform, Placeholders.Centre, new Vector2(0, -500), new Vector2(360, 40));
            mall.searchButton = Button("searchButton", mall.transform, "搜索");
            mall.inputSearchInfo = Add<InputField>("inputSearchInfo", mall.transform);
            foreach (string n in new[] { "add", "sub", "jiajv", "dengjv", "dimian", "qiangmian", "chuanglian", "zhuangshilei", "shenghuolei" })
                typeof(mui_sidebar_left_mall).GetField("icon_" + n).SetValue(mall, Icon(n));

            var control = mall.gameObject.AddComponent<mctrl_leftsidebar_mall>();
            control.leftsidebar_galbevel = mall;
            control.brands = Drop("brands", mall.transform);
            control.prices = Drop("prices", mall.transform);
            // below the tabs: the favourites button, the search box and button, the brand and price drop-downs
            mall.inputSearchInfo.gameObject.AddComponent<Image>();
            foreach (var (part, x, y, w) in new[] { ((Component)mall.button_favorites, -100, 460, 180), (mall.inputSearchInfo, -60, 400, 260),
                (mall.searchButton, 130, 400, 100), (control.brands, -100, 340, 180), (control.prices, 100, 340, 180) })
                Place(part.transform, Placeholders.Centre, new Vector2(x, y), new Vector2(w, 40));
            return mall;
        }

        /// <summary>A product tile: its icon (the drag starts there), favourite and info buttons, the two favourite icons.</summary>
        static mui_itemview_commodity Tile(Transform grid, int i)
        {
            var tile = Add<mui_itemview_commodity>("tile" + i, grid);
            tile.iconview = Add<Image>("icon", tile.transform);
            tile.favoriteButton = Add<Image>("favoriteButton", tile.transform).gameObject.AddComponent<Button>();
            tile.infoButton = Add<Image>("infoButton", tile.transform).gameObject.AddComponent<Button>();
            tile.favoriteButton.image = tile.favoriteButton.GetComponent<Image>();
            tile.favoriteButton.image.rectTransform.anchoredPosition = new Vector2(40, 40);
            tile.favoriteButton.image.rectTransform.sizeDelta = new Vector2(20, 20);
            tile.infoButton.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(40, -40);
            tile.infoButton.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
            tile.icon_isfaved = Add<VectorImage>("icon_isfaved", tile.favoriteButton.transform);
            tile.icon_nofaved = Add<VectorImage>("icon_nofaved", tile.favoriteButton.transform);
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
            var tree = Add<MiaoUITreeView>("catalog", parent);
            tree.content = Add<GalbevelUIPanel>("content", tree.transform);
            GameObject templates = Node("templates", tree.transform);
            templates.SetActive(false);
            tree.template_itemviews = new TreeNodeView[4];
            for (int layer = 1; layer < 4; layer++)
            {
                var t = tree.template_itemviews[layer] = Add<TreeNodeView>("layer" + layer, templates.transform);
                t.Size = new Vector2(200, 30);
                Colours(t.gameObject, t.gameObject.AddComponent<Image>());
                t.item_icon = Add<GalbevelUIImage>("icon", t.transform);
                t.item_icon.imageView = t.item_icon.gameObject.AddComponent<Image>();
                t.item_text = Add<GalbevelUILabel>("label", t.transform);
                t.item_text.textView = Add<Text>("Text", t.item_text.transform);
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

        static Dropdown Drop(string name, Transform parent)
        {
            var d = Add<Dropdown>(name, parent);
            d.gameObject.AddComponent<Image>();
            d.captionText = Fill(Add<Text>("Label", d.transform));
            return d;
        }

        /// <summary>The show-flat panel: search box and button, style drop-down, and the sliding list (ControlMove) of
        /// two containers of six tiles with its t3 page bar, grid and scrollbar.</summary>
        static Miao_SampleHouse ShowFlatPanel(Transform parent)
        {
            GameObject panel = Node("galbevel_yangbanjianPanel", parent);
            Fill(panel.transform);   // it spans the sidebar: its parts stand from the sidebar's centre
            var sh = panel.AddComponent<Miao_SampleHouse>();
            sh.search_SampleHouseInfo_InputField = Add<InputField>("search", panel.transform);
            sh.search_SampleHouseInfo_Button = Add<Image>("searchButton", panel.transform).gameObject.AddComponent<Button>();
            sh.search_SampleHouseInfo_style = Drop("style", panel.transform);
            // below the tabs: the search box and button and the style drop-down; the tiles two to a row under them, the
            // scrollbar and the page bar at the sidebar's foot
            sh.search_SampleHouseInfo_InputField.gameObject.AddComponent<Image>();
            Place(sh.search_SampleHouseInfo_InputField.transform, Placeholders.Centre, new Vector2(-60, 450), new Vector2(260, 40));
            Place(sh.search_SampleHouseInfo_Button.transform, Placeholders.Centre, new Vector2(130, 450), new Vector2(100, 40));
            Place(sh.search_SampleHouseInfo_style.transform, Placeholders.Centre, new Vector2(0, 400), new Vector2(360, 40));

            GameObject list = Node("list", panel.transform);
            // its window over the tiles, scrollbar and page bar: the container slid out of it (the other page) is clipped
            Place(list.transform, Placeholders.Centre, Vector2.zero, new Vector2(360, 880));
            list.AddComponent<RectMask2D>();
            var move = sh.control_SampleHouseInfo_Switch = list.AddComponent<ControlMove>();
            move._grid = Node("grid", list.transform);
            move.currentItem = Node("currentItem", move._grid.transform);
            move.cacheItem = Node("cacheItem", move._grid.transform);
            move.cacheItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, 0);
            for (int i = 0; i < 6; i++) { HouseTile(move.currentItem.transform, i); HouseTile(move.cacheItem.transform, i); }
            move.itemTemplate_Prefab = Node("itemTemplate", list.transform).GetComponent<RectTransform>();
            move.itemTemplate_Prefab.sizeDelta = new Vector2(347, 260);
            move.scrollbar = Add<Scrollbar>("scrollbar", list.transform);
            move.scrollbar.gameObject.AddComponent<Image>();
            Place(move.scrollbar.transform, Placeholders.Centre, new Vector2(0, -370), new Vector2(360, 20));
            move.mPagino = T3Pager(list.transform);
            ((RectTransform)move.mPagino.transform).anchoredPosition = new Vector2(0, -420);

            panel.AddComponent<mctrl_leftsidebar_samplehouse>().miao_SampleHouse = sh;
            return sh;
        }

        /// <summary>A sample-house tile: the whole tile a button, its picture, index label, tooltip, favourite button
        /// and icons, and the two download buttons (the old one with its download-state panel).</summary>
        static void HouseTile(Transform parent, int i)
        {
            GameObject go = Node("house" + i, parent);
            // 170 x 220, two to a row: the star at its top right, the two download buttons along its foot (the old one's
            // download and downloaded buttons side by side, its progress a bar below them)
            Place(go.transform, Placeholders.Centre, new Vector2(-90 + 180 * (i % 2), 230 - 230 * (i / 2)), new Vector2(170, 220));
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Add<Text>("Text", go.transform);
            var t = go.AddComponent<Miao_SampleHouseScoreItem>();
            t.image = go.GetComponent<Image>();
            t.favoriteButton = Add<Image>("favoriteButton", go.transform).gameObject.AddComponent<Button>();
            t.icon_favoriteed = Node("icon_favoriteed", t.favoriteButton.transform);
            t.icon_nofavoriteed = Node("icon_nofavoriteed", t.favoriteButton.transform);
            t.panel_tooltip = Node("tooltip", go.transform);
            t.text_tooltip = Add<Text>("text", t.panel_tooltip.transform);
            t.downloader_now = Add<Image>("downloader_now", go.transform).gameObject.AddComponent<Button>();
            t.downloader_old = Node("downloader_old", go.transform);
            Place(t.favoriteButton.transform, Placeholders.Centre, new Vector2(65, 90), new Vector2(30, 30));
            Place(t.downloader_now.transform, Placeholders.Centre, new Vector2(-45, -90), new Vector2(70, 30));
            Place(t.downloader_old.transform, Placeholders.Centre, new Vector2(45, -90), new Vector2(70, 30));
            var state = t.downloader_old.AddComponent<HouseDesignDownloadState>();
            state.m_DownloadButton = Add<Image>("download", t.downloader_old.transform).gameObject;
            state.m_DownloadButton.AddComponent<Button>();
            state.mDownloadContainter = Add<Image>("loaded", t.downloader_old.transform).gameObject;
            state.mDownloadContainter.AddComponent<Button>();
            state.m_DownloadProgressObj = Node("progress", t.downloader_old.transform);
            state.mDownloadProgressImage = state.m_DownloadProgressObj.AddComponent<Image>();
            state.m_DesignButton = Node("design", t.downloader_old.transform);
            Place(state.m_DownloadButton.transform, Placeholders.Centre, new Vector2(-18, 0), new Vector2(34, 30));
            Place(state.mDownloadContainter.transform, Placeholders.Centre, new Vector2(18, 0), new Vector2(34, 30));
            Place(state.m_DownloadProgressObj.transform, new Vector2(0.5f, 0), new Vector2(0, -6), new Vector2(70, 4));
        }

        /// <summary>The three-page bar of the mall and the show-flats.</summary>
        static GalbevelUIPaginationView_t3_f14 T3Pager(Transform parent)
        {
            var bar = Add<GalbevelUIPaginationView_t3_f14>("pagination", parent);
            string[] buttons = { "page_start", "page_end", "page_last", "page_next", "page_current_l", "page_current_c", "page_current_r" };
            foreach (string b in buttons)   // in a row, each label and icon over its button
            {
                GameObject go = Node(b, bar.transform);
                Place(go.transform, Placeholders.Centre, new Vector2(-150 + 50 * System.Array.IndexOf(buttons, b), 0), new Vector2(44, 40));
                go.AddComponent<Image>();
                go.AddComponent<Button>();
                go.AddComponent<LayoutElement>();
                go.AddComponent<Outline>();
                Fill(Add<Text>("Text", go.transform));
                Fill(Add<Image>("Image", go.transform));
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

        /// <summary>A UI object (RectTransform) under parent.</summary>
        static GameObject Node(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }
        static T Add<T>(string name, Transform parent) where T : Component { return Node(name, parent).AddComponent<T>(); }

        /// <summary>A GalbevelUIButton with an image and a label, as the button prefab has them.</summary>
        static GalbevelUIButton Button(string name, Transform parent, string text)
        {
            var b = Add<GalbevelUIButton>(name, parent);
            b.imageView = Fill(Add<Image>("Image", b.transform));
            b.textView = Fill(Add<Text>("Text", b.transform));
            b.Text = text;
            return b;
        }
    }
}
