// The design screens of the main scene ("empty"), as the scene would hold them: the design page (DesignUI,
// UIManager.m_DesignPage) in the design mode's operation panel, a bar along the screen's top with its buttons (the
// share button among them) and view states, its category part (ProductCategoryUI, DesignUI.m_ProductCategoryUI, whose
// tree a button of the bar loads), the save panel's style choice it points at (DesignSave, kept with the
// main screen), the product details panel it opens (ProductDetailsUI2 with its picture strip) and the effect-image
// sidebar (ImageList) at the screen's right edge; the main screen's house and product details panels
// (VRRoomMainUI2.m_HomeDetailsUI, HouseDetailPanel2 with its scene download state, and m_ProductDetailsUI, on a canvas
// of their own at the screen's top right) and the inactive holder of the bundles' templates
// (ModelManager.hideModelHolder), kept with their kept owners across the reloads of "empty". Each part has the
// fields its script reads set as the scene wires them and nothing more. The prefabs: the design's first guide step and
// the shop list (CartPanel).
using System.Collections.Generic;
using Assets.Plugins.GalbevelUI.GalbevelUIComponents;
using ElraNix;
using ElraNix.ImageList;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void WireDesignScreens()
        {
            ModelManager models = ModelManager.instance;
            if (models.hideModelHolder == null)
            {
                models.hideModelHolder = new GameObject("hideModelHolder");
                models.hideModelHolder.SetActive(false);
                models.hideModelHolder.transform.SetParent(models.transform, false);
            }
            VRRoomMainUI2 main = VRRoomMainUI2.instance;
            // the details panels stand on a canvas of their own under the kept root (which has none), at the screen's top right
            if (main.m_HomeDetailsUI == null) main.m_HomeDetailsUI = DetailPanel(ScreenCanvas("DetailsCanvas", main.transform));
            DesignSave save = main.GetComponentInChildren<DesignSave>(true);
            if (save == null) save = StyleChoice(main.m_HomeDetailsUI.transform.parent);
            if (main.m_ProductDetailsUI == null)
            {
                main.m_ProductDetailsUI = ProductDetails(main.m_HomeDetailsUI.transform.parent);
                Place(main.m_ProductDetailsUI.transform, Vector2.one, Vector2.zero, new Vector2(400, 420));
            }

            // the design page, under the operation panel that design mode shows
            GameObject page = Node("DesignUI", main.mOperaiontPanel.transform);
            page.SetActive(false);
            // a bar along the screen's top, where its buttons and view states stand, clear of the 3D view
            var bar = (RectTransform)page.transform;
            bar.anchorMin = new Vector2(0, 1);
            bar.anchorMax = bar.pivot = Vector2.one;
            bar.sizeDelta = new Vector2(0, 100);
            var design = page.AddComponent<DesignUI>();
            foreach (string b in new[] { "m_SaveWorkDesignButton", "m_SaveSceneButton", "m_SaveAsNewButton", "m_OverwriteSaveButton",
                "m_ExitDesignButton", "m_ShopButton", "m_pSnapShotBtn", "m_pShareQRCode", "mTopViewButton", "m3DViewButton" })
                Placeholders.Set(design, b, ImageButton(b, page.transform));
            // the category part's button: its click loads the part's tree (DesignUI.InitUI), as the scene wires it
            ImageButton("ProductCategoryButton", page.transform).onClick.AddListener(design.InitUI);
            foreach (string s in new[] { "mTopViewState", "m3DViewState" })
            {
                var state = Add<SelectedButtonState>(s, page.transform);
                Placeholders.Set(state, "m_TextList", new List<Text>());
                Placeholders.Set(state, "m_ImageList", new List<Image> { state.gameObject.AddComponent<Image>() });
                Placeholders.Set(design, s, state);
            }
            // the buttons and view states side by side along the bar, clear of the left and right sidebars
            for (int i = 0; i < page.transform.childCount; i++)
                Place(page.transform.GetChild(i), new Vector2(0, 0.5f), new Vector2(410 + 90 * i, 0), new Vector2(80, 80));
            Placeholders.Set(design, "m_DesignSave", save);
            design.m_ProductCategoryUI = Categories(page.transform);
            design.m_ProductDetailsUI2 = ProductDetails(page.transform);
            EffectImages(page.transform);
            page.SetActive(true);
            UIManager.instance.m_DesignPage = page;
        }

        static Button ImageButton(string name, Transform parent)
        {
            var b = Add<Button>(name, parent);
            b.gameObject.AddComponent<Image>();
            return b;
        }

        /// <summary>A screen-space canvas under parent: made as a root, it spans the screen, as the engine drives a root canvas.</summary>
        static Transform ScreenCanvas(string name, Transform parent)
        {
            var canvas = new GameObject(name, typeof(RectTransform), typeof(Canvas));
            canvas.transform.SetParent(parent, false);
            return canvas.transform;
        }

        /// <summary>The save panel's style choice (DesignSave), kept with the main screen as the design managers are, at the
        /// screen's foot: the parent of its style toggles (side by side) and the toggle (with its label) it copies.</summary>
        static DesignSave StyleChoice(Transform parent)
        {
            var save = Add<DesignSave>("DesignSave", parent);
            Place(save.transform, new Vector2(0.5f, 0), new Vector2(0, 20), new Vector2(400, 40));   // at the screen's foot
            GameObject styles = Node("Styles", save.transform);
            Fill(styles.transform);
            Grid(styles.transform, new Vector2(100, 40), Vector2.zero);   // the toggles side by side
            Placeholders.Set(save, "m_StyleParent", styles.transform);
            var toggle = new GameObject("StyleToggle", typeof(RectTransform));   // a prefab asset, out of the scene
            Engine.Unroot(toggle);
            Add<Text>("Label", toggle.transform);
            Placeholders.Set(save, "m_StyleTogglePrefab", toggle.AddComponent<Toggle>());
            return save;
        }

        /// <summary>The house details panel: texts, the display image with its loader, the close and background
        /// buttons, the slide tween, and the download state with its buttons (the "design" one a picture on the downloaded
        /// holder's button) and progress image. Hidden until a card opens it; 400 x 420 at its canvas's top right, its
        /// background button (the screen outside it) under its parts, the close button at its corner, picture, text and download state down it.</summary>
        static HouseDetailPanel2 DetailPanel(Transform parent)
        {
            GameObject root = Node("HouseDetailPanel2", parent);
            root.SetActive(false);
            Place(root.transform, Vector2.one, Vector2.zero, new Vector2(400, 420));
            root.AddComponent<OnViewModeChange>();
            var panel = root.AddComponent<HouseDetailPanel2>();
            // the background: the screen outside the panel, under its parts (a press on it closes the panel)
            panel.mBGImage = ImageButton("BG", root.transform);
            Place(panel.mBGImage.transform, Vector2.one, Vector2.zero, new Vector2(Screen.width, Screen.height));
            panel.displayImage = Add<Image>("DisplayImage", root.transform);
            Place(panel.displayImage.transform, new Vector2(0.5f, 1), new Vector2(0, -50), new Vector2(360, 220));
            panel.displayImage.gameObject.AddComponent<ImageLoader>();
            panel.mDescriptionText = Add<Text>("Description", root.transform);
            Place(panel.mDescriptionText.transform, new Vector2(0.5f, 1), new Vector2(0, -280), new Vector2(360, 50));
            panel.mCloseButton = ImageButton("Close", root.transform);
            Place(panel.mCloseButton.transform, Vector2.one, new Vector2(-10, -10), new Vector2(30, 30));
            Placeholders.Set(panel, "mDoTweenAnimation", root.AddComponent<DG.Tweening.DOTweenAnimation>());
            var download = Add<HouseDesignDownloadState>("DownloadState", root.transform);
            Place(download.transform, new Vector2(0.5f, 0), new Vector2(0, 10), new Vector2(360, 70));
            download.m_DownloadButton = ImageButton("Download", download.transform).gameObject;
            download.mDownloadContainter = ImageButton("Downloaded", download.transform).gameObject;
            // the download button and the downloaded holder side by side, the progress bar under them
            Place(download.m_DownloadButton.transform, Placeholders.Centre, new Vector2(-90, 10), new Vector2(160, 40));
            Place(download.mDownloadContainter.transform, Placeholders.Centre, new Vector2(90, 10), new Vector2(160, 40));
            // the "design" picture lies on the downloaded holder, whose button a click on it reaches
            download.m_DesignButton = Fill(Add<Image>("Design", download.mDownloadContainter.transform)).gameObject;
            download.mDownloadProgressImage = Add<Image>("Progress", download.transform);
            Place(download.mDownloadProgressImage.transform, new Vector2(0.5f, 0), new Vector2(0, 4), new Vector2(360, 10));
            download.m_DownloadProgressObj = download.mDownloadProgressImage.gameObject;
            Placeholders.Set(panel, "mHouseDesignDownloadState", download);
            return panel;
        }

        /// <summary>The design page's category part, shown with the page: the loader of the category tree and the
        /// first-layer view with the holder of its buttons and the button it copies (a label and a button, under a hidden
        /// holder); a row under the page's top bar, clear of the left sidebar, its buttons side by side.</summary>
        static ProductCategoryUI Categories(Transform parent)
        {
            GameObject categories = Node("ProductCategory", parent);
            Place(categories.transform, new Vector2(0, 1), new Vector2(410, -110), new Vector2(800, 40));
            var loader = categories.AddComponent<ProductCategoryUI>();
            var layer1 = categories.AddComponent<CategoryView_layer1>();
            layer1.CategoryRootUI = Node("Buttons", categories.transform).transform;
            Fill(layer1.CategoryRootUI);
            Grid(layer1.CategoryRootUI, new Vector2(120, 40), new Vector2(10, 0));
            GameObject templates = Node("Templates", categories.transform);
            templates.SetActive(false);
            GameObject template = Node("CategoryButton", templates.transform);
            var categoryButton = template.AddComponent<CategoryView_layer1_Button>();
            template.AddComponent<Image>();
            categoryButton.button = template.AddComponent<Button>();
            categoryButton.nameText = Fill(Add<Text>("Text", template.transform));
            layer1.CategoryRootPrfab = categoryButton;
            return loader;
        }

        /// <summary>The product details panel: name, price and the picture strip, whose cell holds its picture (with
        /// loader), its button and the hover delete button. Hidden until a product card opens it.</summary>
        static ProductDetailsUI2 ProductDetails(Transform parent)
        {
            GameObject root = Node("ProductDetailsUI2", parent);
            root.SetActive(false);
            var details = root.AddComponent<ProductDetailsUI2>();
            details.m_NameText = Add<Text>("Name", details.transform);
            details.m_PriceText = Add<Text>("Price", details.transform);
            details.m_ImageIconList = Add<ImageIconList>("Pictures", details.transform);
            details.m_ImageIconList.scroller = details.m_ImageIconList.gameObject.AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
            var cellAsset = new GameObject("ImageView", typeof(RectTransform));   // a prefab asset, out of the scene
            Engine.Unroot(cellAsset);
            var cell = cellAsset.AddComponent<ImageView>();
            cell.loader = cellAsset.AddComponent<ImageLoader>();
            cellAsset.AddComponent<Image>();
            cell.iconButton = ImageButton("Icon", cellAsset.transform);
            cell.m_OnHoverDeleteButton = ImageButton("Delete", cellAsset.transform);
            details.m_ImageIconList.ImageViewPrefab = cell;
            return details;
        }

        /// <summary>The effect-image sidebar: the list view (cells 130 high, 8 apart) over a cell of the picture with
        /// its hover (an EventTrigger) and the buttons it shows, the page and open/close buttons (in a row above it),
        /// the layout and the slide tween; at the screen's right edge.</summary>
        static void EffectImages(Transform parent)
        {
            GameObject root = Node("ImageList", parent);
            // the list view first: the engine wakes the components in their order, and the list's OnEnable fills the view
            var view = root.AddComponent<GalbevelUIListview_Vertical>();
            var list = root.AddComponent<ElraNix.ImageList.ImageList>();
            list.listview = view;
            view.itemHeight = 130;
            view.spacing = 8;
            ((RectTransform)root.transform).anchorMin = ((RectTransform)root.transform).anchorMax = new Vector2(1, 0);
            ((RectTransform)root.transform).anchoredPosition = new Vector2(-60, -440);   // at the screen's right edge, below the bar
            view.content = (RectTransform)Node("Content", root.transform).transform;
            view.cache = (RectTransform)Node("Cache", root.transform).transform;
            view.ItemPrefab = (RectTransform)Node("Item", root.transform).transform;
            var cell = Add<RightImageView>("Cell", view.ItemPrefab);
            cell.gameObject.AddComponent<Image>();
            Placeholders.Set(cell, "mImageLoader", cell.gameObject.AddComponent<ImageLoader>());
            Placeholders.Set(cell, "mOutLine", cell.gameObject.AddComponent<Outline>());
            // the cover button at the picture's foot and the delete one at its top right, shown while the pointer is over it
            Button cover = ImageButton("Cover", cell.transform), delete = ImageButton("Delete", cell.transform);
            Place(cover.transform, Placeholders.Centre, new Vector2(0, -35), new Vector2(80, 24));
            Place(delete.transform, Placeholders.Centre, new Vector2(38, 38), new Vector2(20, 20));
            Placeholders.Set(cell, "mSetAsCoverImageButton", cover);
            Placeholders.Set(cell, "mDeleteButton", delete);
            Placeholders.Hover<RightImageView>(cell.gameObject, v => v.OnPointerEnter(), v => v.OnPointerExit());
            string[] buttons = { "mOpenButton", "mCloseButton", "mMaskButton", "m_NextPageButton", "m_PreviousPageButton" };
            foreach (string b in buttons)   // in a row above the list, clear of its cells
            {
                Placeholders.Set(list, b, ImageButton(b, root.transform));
                Place(root.transform.Find(b), new Vector2(0, 1), new Vector2(-100 + 40 * System.Array.IndexOf(buttons, b), 50), new Vector2(36, 36));
            }
            Placeholders.Set(list, "mAnimation", root.AddComponent<DG.Tweening.DOTweenAnimation>());
            list.buttonRoom = (RectTransform)Node("ButtonRoom", root.transform).transform;
            list.rootLayout = root.AddComponent<LayoutElement>();
        }
    }
}

namespace Player
{
    public static partial class Placeholders
    {
        static partial void RegisterDesignScreens()
        {
            // the design's first-use guide step (HouseDesignManager.DisplayUserGuide, under UserGuideParent_ViewUI), its
            // "got it" button leading on to the next step
            GameObject mall = ScreenAsset(PelteVio.PathConst.UserGuideUI8);
            mall.AddComponent<UserGuide_GalbevelMallGuide>().knowButton = ImageButton("knowButton", mall);
            Resources.Register("Prefabs/" + PelteVio.PathConst.UserGuideUI8, mall);

            // the shop list (DesignUI.OnClickShopList, on the main canvas): a panel below the page's bar and the category
            // row, under the shop button; its order button at its foot starts the one-key order
            // (APIConnection.OneKeyConfirm, which closes the list once the mall takes the order) and its close at its top
            // right hides it (ActiveOrDisactive)
            GameObject cart = ScreenAsset(PelteVio.PathConst.CartPanelUI);
            Scenes.Place(cart.transform, Centre, new Vector2(50, 320), new Vector2(300, 120));   // its top left 860 px in, 160 down
            cart.AddComponent<Image>();
            Button order = ImageButton("Order", cart);
            Scenes.Place(order.transform, new Vector2(0.5f, 0), new Vector2(0, 10), new Vector2(160, 40));
            Scenes.Place(CloseButton(cart, cart).transform, Vector2.one, new Vector2(-5, -5), new Vector2(30, 30));
            var call = order.gameObject.AddComponent<ClickCall>();
            call.manager = typeof(APIConnection).AssemblyQualifiedName;
            call.method = "OneKeyConfirm";
            Resources.Register("Prefabs/" + PelteVio.PathConst.CartPanelUI, cart);
        }
    }
}
