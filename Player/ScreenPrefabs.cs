// The screens' prefabs under Resources that the program's own code loads (GalbevelUIManager.LoadUI "Prefabs/<name>",
// GalbeZo's "UIView/...", the model loader's box), which are not in the tree: each is registered as an object with
// its script and the parts that script looks up or has wired (serialized fields set as the prefab holds them), and
// nothing more. A prefab asset is kept under an inactive holder out of the scene, so its scripts wake in the copy.
using System;
using System.Reflection;
using Assets.Update_mivivia.Modules.MiaoModelLoder.Scripts;
using GalbeZo.UIView;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Placeholders
    {
        static GameObject s_screenAssets;

        static partial void RegisterScreens()
        {
            // the main screen's prefab holder, with the main part the right sidebar docks under
            GameObject mainUI = ScreenAsset(PelteVio.PathConst.MainUI);
            Node("MainUIPrefabMainPart", mainUI);
            Resources.Register("Prefabs/" + PelteVio.PathConst.MainUI, mainUI);
            Resources.Register("Prefabs/" + PelteVio.PathConst.MiniMapAndGallery, RightSidebar());
            Resources.Register("Prefabs/" + PelteVio.PathConst.SearchSampleHouseByIdPrefab, FamilySearchPanel());
            Resources.Register("Prefabs/" + PelteVio.PathConst.MyDesignPrefab, DesignCard());
            Resources.Register("Prefabs/" + PelteVio.PathConst.HouseTypeOrSampleHouseDetails, InfoPanel());
            foreach (string notice in new[] { PelteVio.PathConst.DesignList_NoDesignData, PelteVio.PathConst.DesignList_NoPublicData, PelteVio.PathConst.DesignList_NoBuyData })
                Resources.Register("Prefabs/" + notice, ScreenAsset(notice));

            // the first-use guides of the main screen: the shared parent with its skip button, and the steps it points at
            GameObject parent = ScreenAsset("UserGuideParent_ViewUI");
            // on a canvas of its own drawn over the plan panel's, whose buttons its steps point at
            var guides = parent.AddComponent<Canvas>();
            guides.overrideSorting = true;
            guides.sortingOrder = 2;
            parent.AddComponent<UserGuide_ExitGuide>().exitButton = Node<Button>("exitButton", parent);
            Resources.Register("Prefabs/UserGuideParent_ViewUI", parent);
            GameObject decorate = ScreenAsset("PaintedHouse3D7");
            decorate.AddComponent<Image>();
            decorate.AddComponent<Button>();
            decorate.AddComponent<UserGuide_PaintHouse3D>();
            Resources.Register("Prefabs/PaintedHouse3D7", decorate);
            GameObject paint = ScreenAsset("GoToPaintHouseType6");
            paint.AddComponent<UserGuide_GoToPaintHouseType>().GotoPaintHouseButton = Node<Button>("GotoPaintHouseButton", paint);
            Resources.Register("Prefabs/GoToPaintHouseType6", paint);
            // the steps at the first search result and at the "draw a plan" button: each a button
            foreach (string step in new[] { PelteVio.PathConst.UserGuideUI4, PelteVio.PathConst.UserGuideUI5 })
            {
                GameObject go = ScreenAsset(step);
                go.AddComponent<Image>();
                go.AddComponent<Button>();
                if (step == PelteVio.PathConst.UserGuideUI4) go.AddComponent<UserGuide_SelectHouseType>();
                else go.AddComponent<UserGuide_PaintHouseType>();
                Resources.Register("Prefabs/" + step, go);
            }
            // the design's steps after the mall (drag, turn: their "got it" buttons) and the last one's decorate button
            GameObject drag = ScreenAsset(PelteVio.PathConst.UserGuideUI9);
            drag.AddComponent<UserGuide_GalbevelMallDragGoodsGuide>().knowButton = ImageButton("knowButton", drag);
            Resources.Register("Prefabs/" + PelteVio.PathConst.UserGuideUI9, drag);
            GameObject turn = ScreenAsset(PelteVio.PathConst.UserGuideUI10);
            turn.AddComponent<UserGuide_GalbevelMallLeftRightRotation>().knowButton = ImageButton("knowButton", turn);
            Resources.Register("Prefabs/" + PelteVio.PathConst.UserGuideUI10, turn);
            GameObject over = ScreenAsset(PelteVio.PathConst.UserGuideUI11);
            over.AddComponent<UserGuide_OverUserGuide>().ImmediatelyDecorateButton = ImageButton("ImmediatelyDecorateButton", over);
            Resources.Register("Prefabs/" + PelteVio.PathConst.UserGuideUI11, over);
            Resources.Register("Prefabs/" + PelteVio.PathConst.SavePaintResultPrefab, SavePlanDialog());
            // the design screen's snapshot panel, and the notice that a design needs an effect image before it is saved:
            // a box at the screen's centre over the design page, its text in its middle (no code sets it) and its close at
            // its top right, whose click hides the notice (ActiveOrDisactive.DisActive, as the inspector wires it), so that
            // the next save without an effect image shows it again (LoadUI shows the one it keeps)
            Resources.Register("Prefabs/SaveImagePanel", SaveImagePanel());
            GameObject effectNotice = ScreenAsset(PelteVio.PathConst.NoEffectImagePrefab);
            Scenes.Place(effectNotice.transform, Centre, Vector2.zero, new Vector2(400, 200));
            effectNotice.AddComponent<Image>();
            Text noticeText = Node<Text>("Text", effectNotice);
            noticeText.text = "保存前请先生成效果图！";
            Scenes.Place(noticeText.transform, Centre, Vector2.zero, new Vector2(360, 80));
            Scenes.Place(CloseButton(effectNotice, effectNotice).transform, Vector2.one, Vector2.zero, new Vector2(40, 40));
            Resources.Register("Prefabs/" + PelteVio.PathConst.NoEffectImagePrefab, effectNotice);
            Resources.Register("Prefabs/mui_dialog_saveto_mydesign(green)", SaveDesignDialog());
            // the share pop-up of a saved design or panorama: the QR code picture its loader fills
            GameObject share = ScreenAsset("ShareQRCodeUI");
            share.AddComponent<ElraNix.ShareQRCodeUI>();
            Node<Image>("QRCode", share).gameObject.AddComponent<ImageLoader>();
            Resources.Register("Prefabs/ShareQRCodeUI", share);
            // the message centre's confirmation (TwoCallBackDialog): its confirm and cancel buttons side by side and its text
            GameObject dialog = ScreenAsset("TwoCallBackDialog");
            var twoCalls = dialog.AddComponent<TwoCallBacksDialog>();
            foreach (string b in new[] { "m_pConffirmButton", "m_pCancelButton" })
            {
                Button button = ImageButton(b, dialog);
                Scenes.Place(button.transform, Centre, new Vector2(b == "m_pCancelButton" ? 80 : -80, -60), new Vector2(120, 40));
                Set(twoCalls, b, button);
            }
            Set(twoCalls, "m_pAlertMsgText", Node<Text>("Alert", dialog));
            Resources.Register("Prefabs/TwoCallBackDialog", dialog);

            // the product pop-up at each corner, on a canvas of its own over the screen: the back mask over the whole
            // screen (a press beside the pop-up closes it) and over it the favourites' info view as its content
            foreach (string corner in new[] { "left_down", "right_down", "right_up" })
            {
                GameObject info = Asset("furniture_info_view_" + corner);
                info.AddComponent<RectTransform>();
                info.AddComponent<Canvas>();
                var view = info.AddComponent<mui_furniture_infoview>();
                Button mask = Scenes.Fill(ImageButton("backMask", info));
                GameObject content = Part(info, "content");
                var c = content.AddComponent<mui_myfavorites_furniture_infoview>();
                c.backMaskButton = mask;
                c.ProductImage = Part(content, "ProductImage").AddComponent<Image>();
                c.GoodsTitle = Part(content, "GoodsTitle").AddComponent<Text>();
                c.InventoryNo = Part(content, "InventoryNo").AddComponent<Text>();
                c.BrandName = Part(content, "BrandName").AddComponent<Text>();
                c.ItemNoName = Part(content, "ItemNoName").AddComponent<Text>();
                c.DescriptionInfo = Part(content, "DescriptionInfo").AddComponent<Text>();
                view.content = c;
                Resources.Register("UIView/furniture_info_view_" + corner, info);
            }

            // the model loader's placeholder box: an outer box and an inner one that grows with the download
            GameObject agent = Asset("MiaoModelLoderAgent");
            var a = agent.AddComponent<MiaoModelLoderAgent>();
            a.cube_in = new GameObject("cube_in");
            a.cube_in.transform.SetParent(agent.transform, false);
            a.cube_out = new GameObject("cube_out");
            a.cube_out.transform.SetParent(agent.transform, false);
            Resources.Register("MiaoModelLoderAgent", agent);
        }

        /// <summary>The panel of a floor plan and the sample rooms made from it: Mui_FamilySearch with its details
        /// panel (breadcrumb buttons, texts, the price row, the buy, draw and decoration buttons, its close) and the row list
        /// (a scroll list whose row is a card: picture, default picture, outline and the favourite button with its
        /// two icons).</summary>
        static GameObject FamilySearchPanel()
        {
            GameObject root = ScreenAsset(PelteVio.PathConst.SearchSampleHouseByIdPrefab);
            var search = root.AddComponent<Mui_FamilySearch>();

            GameObject info = Node("Mui_SearchDataInfo_Panel", root);
            var d = info.AddComponent<Mui_SearchDataInfo_Panel>();
            search.datas = d;
            d.searchHouseButton = LabelledButton("searchHouseButton", info);
            d.familyTypeNameButton = LabelledButton("familyTypeNameButton", info);
            d.styleNameButton = LabelledButton("styleNameButton", info);
            d.TitleButtons = Node("TitleButtons", info);
            d.softdecoration_totalpricePanel = Node("softdecoration_totalpricePanel", info);
            Node<Text>("BuildingareaText", d.softdecoration_totalpricePanel);
            d.buyButton = LabelledButton("buyButton", info);
            d.imageBg = Node<Image>("imageBg", info);
            foreach (string f in new[] { "styleTitle", "region", "aress", "bedRoom", "buildingArea", "insideSpace", "descriptionOfDesign" })
                typeof(Mui_SearchDataInfo_Panel).GetField(f).SetValue(d, Node<Text>(f, info));
            d.style = Node<Text>("style", Node("StyleRow", info));
            d.drawingHouseTypeButton = LabelledButton("drawingHouseTypeButton", info);
            d.DecorationButton = LabelledButton("DecorationButton", info);
            d.DecorationButton.gameObject.AddComponent<Image>();
            // the decoration button is also the download button of the plan's scene (SetDecorationButton)
            var bar = d.DecorationButton.gameObject.AddComponent<DownloadProgressBar>();
            bar.m_pStartDownloadBtn = d.DecorationButton;
            bar.m_pFinishDownloadBtn = Node<Button>("FinishDownloadButton", d.DecorationButton.gameObject);
            bar.m_pFinishDownloadBtn.gameObject.SetActive(false);   // hidden: nothing shows it, the decoration button takes the presses
            Set(bar, "m_pProgressImage", Node<Image>("ProgressImage", d.DecorationButton.gameObject));
            Set(bar, "m_pText", d.DecorationButton.transform.Find("Text").GetComponent<Text>());

            GameObject list = Node("List", root);
            var scroll = list.AddComponent<ScrollRect>();
            scroll.viewport = (RectTransform)list.transform;
            ((RectTransform)list.transform).sizeDelta = new Vector2(300, 400);
            scroll.content = (RectTransform)Node("Content", list).transform;
            var rows = list.AddComponent<mui_sidebar_left_mall_Valrilix>();
            rows.scrollRect = scroll;
            GameObject card = Node("Card", list);
            card.SetActive(false);
            card.AddComponent<Image>();
            card.AddComponent<Outline>().enabled = false;
            var item = card.AddComponent<ScrollrectItem>();
            item.defaultimage = Node<Image>("DefaultImage", card);
            GameObject collect = Node("CollectButton", card);
            collect.AddComponent<Image>();
            item.collectButton = collect.AddComponent<Button>();
            item.cancleCollectImage = Node<VectorImage>("CancleCollect", collect);
            item.collectImage = Node<VectorImage>("CollectImage", collect);
            item.collectImage.gameObject.SetActive(false);
            rows.itemTemplate = (RectTransform)card.transform;
            search.controlitemMove = rows;

            // a canvas of its own drawn over the screens (it opens under the main screen's prefab holder, over the
            // search screen it was opened from), at the screen's centre: the details at its left (700 x 700), the rows at
            // its right (300 x 600); in the details the breadcrumb buttons along the top, the buy, draw and decoration
            // buttons along the foot, each with its background
            var canvas = root.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 1;
            Scenes.Place(info.transform, Centre, new Vector2(-250, 0), new Vector2(700, 700));
            Scenes.Place(list.transform, Centre, new Vector2(400, 0), new Vector2(300, 600));
            foreach (var (part, x, y) in new[] { ("searchHouseButton", -250, 320), ("familyTypeNameButton", -50, 320), ("styleNameButton", 150, 320),
                ("buyButton", -230, -280), ("drawingHouseTypeButton", 0, -280), ("DecorationButton", 230, -280) })
            {
                Transform t = info.transform.Find(part);
                Scenes.Place(t, Centre, new Vector2(x, y), new Vector2(180, 40));
                if (t.GetComponent<Graphic>() == null) t.gameObject.AddComponent<Image>();
            }
            // its close at the details' top right, right of the breadcrumb buttons
            Scenes.Place(CloseButton(info, root).transform, Centre, new Vector2(320, 320), new Vector2(40, 40));
            return root;
        }

        /// <summary>A card of the "my designs" list: its control and view (cover, name, the button that opens the
        /// operation panel, the hover button that the card's hover shows, the download progress) and the operation
        /// panel, a direct child, with its four buttons.</summary>
        static GameObject DesignCard()
        {
            GameObject card = ScreenAsset(PelteVio.PathConst.MyDesignPrefab);
            var view = card.AddComponent<MyDesignPrefabView>();
            var control = card.AddComponent<ElraNix.MyDesignPrefabControl>();
            Set(control, "view", view);
            // the card 300 x 260: the cover over it, the name along its foot, the panel's button at its top right and the
            // hover button over the cover's middle, shown while the pointer is over the card
            ((RectTransform)card.transform).sizeDelta = new Vector2(300, 260);
            view.houseImage = Node<Image>("houseImage", card);
            Scenes.Place(view.houseImage.transform, Centre, Vector2.zero, new Vector2(300, 260));
            view.openPanelButton = Node<Button>("openPanelButton", card);
            Scenes.Place(view.openPanelButton.gameObject.AddComponent<Image>().transform, Centre, new Vector2(130, 110), new Vector2(40, 40));
            view.onHoverButton = Node<Button>("onHoverButton", card);
            Scenes.Place(view.onHoverButton.gameObject.AddComponent<Image>().transform, Centre, Vector2.zero, new Vector2(120, 40));
            Text name = Node<Text>("nameText", card);
            Scenes.Place(name.transform, Centre, new Vector2(0, -110), new Vector2(300, 40));
            Set(view, "nameText", name);
            Hover<MyDesignPrefabView>(card, v => v.onHoverButton.gameObject.SetActive(true), v => v.onHoverButton.gameObject.SetActive(false));
            Set(view, "downloadProgress", Node("downloadProgress", card));
            // the operation panel: a column under the panel's button at the card's right, clear of the hover button, its
            // buttons one under another
            GameObject ops = Node("operationPanel", card);
            Scenes.Place(ops.transform, Centre, new Vector2(105, -20), new Vector2(80, 160));
            Scenes.Grid(ops.transform, new Vector2(80, 35), new Vector2(0, 5));
            view.operationPanel = ops.AddComponent<SampleHousePanelManager>();
            foreach (string b in new[] { "DeleteButton", "CopyHouseButton", "CopySampleHouseButton", "ViewInfoButton" })
                Set(view.operationPanel, b, ImageButton(b, ops));
            return card;
        }

        /// <summary>The details panel of a design, Mui_HouseType_Infor_Panel: the details view and the edit view with
        /// their texts and inputs, the property toggles, the address picker and the style check list, the buttons
        /// (the edit-or-buy one with its label), the rows it shows or hides, the tip with its text and its close.</summary>
        static GameObject InfoPanel()
        {
            GameObject root = ScreenAsset(PelteVio.PathConst.HouseTypeOrSampleHouseDetails);
            var p = root.AddComponent<Mui_HouseType_Infor_Panel>();
            GameObject details = Node("HouseTypeData_Panel", root), edit = Node("ModifyHouseTypeData_Panel", root);
            edit.SetActive(false);
            p.HouseTypeData_Panel = details;
            p.ModifyHouseTypeData_Panel = edit;
            GameObject tips = Node("tips", root);
            tips.AddComponent<CanvasGroup>();
            Node<Text>("Text", tips).raycastTarget = false;   // a message over the views: it takes no press
            p.tips = tips.transform;
            foreach (FieldInfo f in typeof(Mui_HouseType_Infor_Panel).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(p) != null) continue;
                GameObject holder = f.Name.StartsWith("modify", StringComparison.OrdinalIgnoreCase) || f.Name.StartsWith("m_") ? edit : details;
                if (f.FieldType == typeof(GameObject)) f.SetValue(p, Node(f.Name, holder));
                else if (f.FieldType == typeof(Text) || f.FieldType == typeof(InputField) || f.FieldType == typeof(Toggle) || f.FieldType == typeof(Image))
                    f.SetValue(p, Node(f.Name, holder).AddComponent(f.FieldType));
                else if (f.FieldType == typeof(Button)) f.SetValue(p, LabelledButton(f.Name, holder));
            }
            // the room counts in the rooms' row, which the code shows for a plan and hides for a sample room; the other inputs
            // and the property toggles in the edit view
            foreach (string input in new[] { "houseTypeNameInputField", "housingestateInputField", "bedRoom", "livingRoom", "kitchen", "toilet", "buildingAreaInputField", "publishToggle", "privateToggle" })
                ((Component)typeof(Mui_HouseType_Infor_Panel).GetField(input).GetValue(p)).transform.SetParent(input.EndsWith("InputField") || input.EndsWith("Toggle") ? edit.transform : p.m_bedRoomInfoManager.transform, false);
            p.publishToggle.group = p.privateToggle.group = edit.AddComponent<ToggleGroup>();   // the property: one choice of the two
            Node<Text>("EditorOrBuyText", p.EditorOrBuy.gameObject);

            p.checkBox = StyleChecks(Node("checkBox", edit));

            p.addressInfo = AddressPicker(edit);

            // a canvas of its own drawn over the screens (it opens under the main screen's prefab holder, over the
            // my-designs list it was opened from), at the screen's centre: in the details view the details, design and
            // edit-or-buy buttons along the foot, each with its background, and its close at its top right
            var canvas = root.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 1;
            foreach (var (part, x, y, w, h) in new[] { ("detailViewButton", -250, -200, 200, 50), ("EnterDesignButton", 0, -200, 200, 50), ("EditorOrBuy", 250, -200, 200, 50) })
            {
                Transform t = details.transform.Find(part);
                Scenes.Place(t, Centre, new Vector2(x, y), new Vector2(w, h));
                t.gameObject.AddComponent<Image>();
            }
            Scenes.Place(CloseButton(details, root).transform, Centre, new Vector2(330, 230), new Vector2(40, 40));
            // the edit view, a form: each part in a place of its own, one under another (a field, or button with its
            // background): the name, the rooms' row (its four counts side by side), the estate, the area beside the inside
            // area, the address picker (its drop-down opens over the parts below it), the style checks (their list at
            // their right), the description, the designer beside the price, back beside complete, and the property
            // toggles one under the other at the right of the name and rooms; a sample room's read-only region, estate,
            // rooms and area stand in the place of the inputs the code hides for it
            foreach (var (part, x, y, w, h) in new[] { ("houseTypeNameInputField", 0, 250, 400, 40), ("publishToggle", 290, 250, 140, 40), ("privateToggle", 290, 190, 140, 40), ("m_bedRoomInfoManager", 0, 190, 400, 40),
                ("m_bedroomInfoText", 0, 190, 400, 40), ("housingestateInputField", 0, 130, 400, 40), ("m_housingestateText", 0, 130, 400, 40),
                ("buildingAreaInputField", -100, 70, 200, 40), ("m_buildingareaInfoText", -100, 70, 200, 40), ("modifyInsideSpace", 100, 70, 200, 40),
                ("addressInfo", 0, 10, 400, 40), ("m_regionInfoText", 0, 10, 400, 40), ("checkBox", 0, -50, 400, 40),
                ("modifyDescriptionOfDesign", 0, -120, 400, 60), ("modifyHouseTypeDesigner", -100, -175, 200, 30), ("modifyTotalPrice", 100, -175, 200, 30),
                ("modify_backButton", -100, -230, 160, 40), ("modify_completeButton", 100, -230, 160, 40) })
            {
                Transform t = edit.transform.Find(part);
                Scenes.Place(t, Centre, new Vector2(x, y), new Vector2(w, h));
                if (t.GetComponent<Selectable>() != null && t.GetComponent<Graphic>() == null) t.gameObject.AddComponent<Image>();
            }
            InputField[] rooms = { p.bedRoom, p.livingRoom, p.kitchen, p.toilet };
            for (int i = 0; i < rooms.Length; i++)
            {
                Scenes.Place(rooms[i].transform, Centre, new Vector2(-150 + 100 * i, 0), new Vector2(80, 40));
                rooms[i].gameObject.AddComponent<Image>();
            }
            return root;
        }

        /// <summary>A pop-up's close, as its prefab holds it where its code has no close of its own: a button whose click
        /// calls the ActiveOrDisactive beside it, which hides the pop-up (a later LoadUI of its name shows it again).</summary>
        static Button CloseButton(GameObject parent, GameObject popUp)
        {
            Button close = ImageButton("closeButton", parent);
            var hide = close.gameObject.AddComponent<ActiveOrDisactive>();
            Set(hide, "obj", popUp);
            var call = close.gameObject.AddComponent<ClickCall>();
            call.target = hide;
            call.method = "DisActive";
            return close;
        }

        /// <summary>The address picker, as its prefab holds it: the label (showing the placeholder) and arrow, the drop-down
        /// with its three tabs, the province list with a button per province, the city and county lists (each list a grid
        /// below the tabs), and the hidden item button they copy.</summary>
        static TorlaDex.Components.Complex.GalbevelUIAddressInputField_china AddressPicker(GameObject parent)
        {
            GameObject address = Node("addressInfo", parent);
            var a = address.AddComponent<TorlaDex.Components.Complex.GalbevelUIAddressInputField_china>();
            a.template_itembutton = UiButton("itembutton", address.transform);
            a.template_itembutton.gameObject.SetActive(false);
            a.label_text = Add<TorlaDex.Components.GalbevelUILabel>("label", address.transform);
            a.label_text.textView = Add<Text>("Text", a.label_text.transform);
            a.label_text.Text = a.placeholder;
            a.button_arrow = UiButton("arrow", address.transform);
            a.panel_dropdown_view = Add<TorlaDex.Components.GalbevelUIPanel>("dropdown", address.transform);
            a.panel_dropdown_view.DisplayStatus = TorlaDex.Components.PanelDisplayStatus.Hidden;
            Transform dd = a.panel_dropdown_view.transform;
            a.button_province = UiButton("tab_province", dd, "省");
            a.button_city = UiButton("tab_city", dd, "市");
            a.button_country = UiButton("tab_county", dd, "区");
            // the label over the picker with the arrow at its right end, the drop-down below it: the tabs along its top,
            // the province, city and county lists (one shows at a time) under them
            Scenes.Fill(a.label_text);
            Scenes.Place(a.button_arrow.transform, new Vector2(1, 0.5f), Vector2.zero, new Vector2(40, 40));
            Scenes.Place(dd, Vector2.zero, new Vector2(0, -300), new Vector2(400, 300));
            foreach (var (tab, x) in new[] { (a.button_province, 0), (a.button_city, 130), (a.button_country, 260) })
                Scenes.Place(tab.transform, new Vector2(0, 1), new Vector2(x, 0), new Vector2(120, 40));
            a.panel_province_content = Add<TorlaDex.Components.GalbevelUIPanel>("provinces", dd);
            foreach (string province in new[] { "北京市", "浙江省", "广东省", "四川省" })   // those of Resources/address_china
                UiButton(province, a.panel_province_content.transform, province);
            a.panel_city_content_ScrollView = UiNode("cities_scroll", dd);
            a.panel_city_content = Add<TorlaDex.Components.GalbevelUIPanel>("cities", a.panel_city_content_ScrollView.transform);
            a.panel_county_content_ScrollView = UiNode("counties_scroll", dd);
            a.panel_county_content = Add<TorlaDex.Components.GalbevelUIPanel>("counties", a.panel_county_content_ScrollView.transform);
            foreach (Transform list in new[] { a.panel_province_content.transform, a.panel_city_content_ScrollView.transform, a.panel_county_content_ScrollView.transform })
                Scenes.Place(list, new Vector2(0, 1), new Vector2(0, -80), new Vector2(400, 220));
            Scenes.Fill(a.panel_city_content);
            Scenes.Fill(a.panel_county_content);
            // each list a grid of its buttons
            foreach (Component list in new Component[] { a.panel_province_content, a.panel_city_content, a.panel_county_content })
                Scenes.Grid(list.transform, new Vector2(120, 40), new Vector2(10, 10));
            return a;
        }

        /// <summary>The plan editor's save-as-new dialog (mui_dialog_saveto_mydesign(orangee)): SavePaintHouseDataPanel with
        /// its close and save buttons (the save one with the image it colours), the name, room-count, estate, area and
        /// description inputs, the cover picture, the inside-area text, the public and private toggles, the address
        /// picker and the button that closes the picker's drop-down.</summary>
        static GameObject SavePlanDialog()
        {
            GameObject root = ScreenAsset(PelteVio.PathConst.SavePaintResultPrefab);
            var d = root.AddComponent<TorlaDex.Components.Complex.SavePaintHouseDataPanel>();
            d.closeBtn = UiButton("closeBtn", root.transform);
            d.saveBtn = UiButton("saveBtn", root.transform);
            d.saveBtn.gameObject.AddComponent<Image>();
            foreach (string f in new[] { "inputDesignName", "bedRoom", "livingRoom", "kitchen", "toilet", "housing_estate", "bulidingArea", "designDescription" })
                Set(d, f, Node<InputField>(f, root));
            d.coverImage = Node<Image>("coverImage", root);
            d.insideSpace = Node<Text>("insideSpace", root);
            d.publishTog = Node<Toggle>("publishTog", root);
            d.privateTog = Node<Toggle>("privateTog", root);
            d.selectinfo = AddressPicker(root);
            d.changeStatusButton = Node<Button>("changeStatusButton", root);
            // the form: each part in a place of its own, a field, toggle or button with its background; the picker's
            // drop-down opens over the parts below it
            foreach (var (part, x, y, w, h) in new[] { ("closeBtn", 380, 300, 40, 40), ("inputDesignName", 0, 250, 400, 40), ("bedRoom", -150, 190, 80, 40),
                ("livingRoom", -50, 190, 80, 40), ("kitchen", 50, 190, 80, 40), ("toilet", 150, 190, 80, 40), ("housing_estate", 0, 130, 400, 40),
                ("bulidingArea", -100, 70, 200, 40), ("insideSpace", 150, 70, 200, 40), ("coverImage", -350, 150, 120, 120), ("addressInfo", 0, 10, 400, 40),
                ("designDescription", 0, -60, 400, 80), ("publishTog", -100, -130, 120, 40), ("privateTog", 100, -130, 120, 40),
                ("saveBtn", -100, -200, 160, 40), ("changeStatusButton", 100, -200, 160, 40) })
            {
                Transform t = root.transform.Find(part);
                Scenes.Place(t, Centre, new Vector2(x, y), new Vector2(w, h));
                if (t.GetComponent<Selectable>() != null && t.GetComponent<Graphic>() == null) t.gameObject.AddComponent<Image>();
            }
            return root;
        }

        /// <summary>The design screen's snapshot panel (SaveImagePanel): the effect/panorama switch (with their gradients
        /// and labels), the title, the preview, save, cancel and mask buttons, the two option holders and one image size
        /// option.</summary>
        static GameObject SaveImagePanel()
        {
            GameObject panel = ScreenAsset("SaveImagePanel");
            var save = panel.AddComponent<ElraNix.SaveImagePanelManager>();
            // over the whole screen the mask (a press beside the panel cancels), the panel's parts in a column at the
            // screen's right edge: the title, the switch side by side, the preview, the size option and save beside cancel
            Scenes.Fill(panel.transform);
            Set(save, "m_MaskImageButton", Scenes.Fill(ImageButton("m_MaskImageButton", panel)));
            foreach (var (b, label) in new[] { ("m_SaveEffectImageButton", "m_EffectText"), ("m_SaveVRImageButton", "m_VRImageText") })
            {
                Button button = ImageButton(b, panel);
                button.gameObject.AddComponent<UiEffect.GradientColor>();
                Set(save, b, button);
                Set(save, label, Scenes.Fill(Node<Text>(label, button.gameObject)));
            }
            foreach (string b in new[] { "m_SaveButton", "m_CancelButton" })
                Set(save, b, ImageButton(b, panel));
            Set(save, "m_TitleText", Node<Text>("m_TitleText", panel));
            Set(save, "m_DisplayCaptureResult", Node<Image>("Preview", panel));
            Set(save, "m_EffectImageExternalObject", Node("EffectOptions", panel));
            Set(save, "m_VRImageExternalObject", Node("VROptions", panel));
            Set(save, "m_PreviewSize", new Vector2(160, 120));
            var size = Node<ElraNix.SelectedSaveImageType>("Size800x600", panel);
            size.gameObject.AddComponent<Image>();
            Set(size, "m_ThisButton", size.gameObject.AddComponent<Button>());
            Set(size, "m_Outline", size.gameObject.AddComponent<Outline>());
            Set(size, "m_ResolutionText", Scenes.Fill(Node<Text>("Resolution", size.gameObject)));
            Set(size, "m_PayTypeText", Scenes.Fill(Node<Text>("PayType", size.gameObject)));
            foreach (var (part, x, y, w, h) in new[] { ("m_TitleText", -20, 300, 320, 40), ("m_SaveEffectImageButton", -180, 240, 150, 40),
                ("m_SaveVRImageButton", -20, 240, 150, 40), ("Preview", -100, 110, 160, 120), ("EffectOptions", -20, -20, 320, 60),
                ("VROptions", -20, -20, 320, 60), ("Size800x600", -200, -20, 140, 50), ("m_SaveButton", -180, -100, 150, 40), ("m_CancelButton", -20, -100, 150, 40) })
                Scenes.Place(panel.transform.Find(part), new Vector2(1, 0.5f), new Vector2(x, y), new Vector2(w, h));
            return panel;
        }

        static Button ImageButton(string name, GameObject parent)
        {
            Button b = Node<Button>(name, parent);
            b.gameObject.AddComponent<Image>();
            return b;
        }

        /// <summary>The design screen's save dialog (mui_dialog_saveto_mydesign(green)): SaveMyDesignPanel with its close,
        /// save (with the image it colours) and camera buttons, the name and description inputs, the style check list,
        /// the public and private toggles, the plan's texts, the thumbnail row (a scroll view below the fields) with its
        /// scroll bar, and the thumbnail button it copies (its picture and selection mark).</summary>
        static GameObject SaveDesignDialog()
        {
            GameObject root = ScreenAsset("mui_dialog_saveto_mydesign(green)");
            var d = root.AddComponent<TorlaDex.Components.Complex.SaveMyDesignPanel>();
            d.closeBtn = UiButton("closeBtn", root.transform);
            d.saveBtn = UiButton("saveBtn", root.transform);
            d.saveBtn.gameObject.AddComponent<Image>();
            d.inputDesignName = Node<InputField>("inputDesignName", root);
            d.designDescription = Node<InputField>("designDescription", root);
            d.publishTog = Node<Toggle>("publishTog", root);
            d.privateTog = Node<Toggle>("privateTog", root);
            foreach (string t in new[] { "insideSpace", "regionInfoText", "housingestateNameText", "bedRoominfo", "areaInfoText" })
                Set(d, t, Node<Text>(t, root));
            d.dropdownStyle = Node("dropdownStyle", root);
            d.dropdownStyles = StyleChecks(d.dropdownStyle);
            d.scrollrectpanel = Node<TorlaDex.Components.GalbevelUIPanel>("scrollrectpanel", root);
            d.scrollrectpanel.rectTransform.anchoredPosition = new Vector2(0, -200);   // below the dialog's fields
            d.scrollrectpanel.rectTransform.sizeDelta = new Vector2(600, 100);
            d.content_panel = Node<TorlaDex.Components.GalbevelUIPanel>("content_panel", d.scrollrectpanel.gameObject);
            d.scrollbar = Node<Scrollbar>("Scrollbar", d.scrollrectpanel.gameObject);
            d.scrollrectpanel.gameObject.AddComponent<ScrollRect>().content = (RectTransform)d.content_panel.transform;
            d.specialCameraButton = UiButton("specialCameraButton", d.content_panel.transform);
            d.template_itemButton_prefab = UiButton("template_itemButton", root.transform);
            d.template_itemButton_prefab.gameObject.AddComponent<Image>();
            Node("template_selectImageState", d.template_itemButton_prefab.gameObject).SetActive(false);
            // the form: each part in a place of its own, a field, toggle or button with its background; the thumbnail
            // row's content a row of thumbnails at its left (the camera button in its first cell, as the row's layout
            // places it), its scroll bar along its foot, the template left of the row
            foreach (var (part, x, y, w, h) in new[] { ("closeBtn", 380, 300, 40, 40), ("inputDesignName", 0, 250, 400, 40),
                ("regionInfoText", -100, 200, 190, 30), ("housingestateNameText", 100, 200, 190, 30), ("bedRoominfo", -100, 165, 190, 30),
                ("areaInfoText", 100, 165, 190, 30), ("insideSpace", 0, 130, 400, 30), ("dropdownStyle", 0, 80, 400, 40),
                ("designDescription", 0, 10, 400, 80), ("publishTog", -100, -70, 120, 40), ("privateTog", 100, -70, 120, 40),
                ("template_itemButton", -360, -200, 80, 80), ("saveBtn", 0, -300, 160, 40) })
            {
                Transform t = root.transform.Find(part);
                Scenes.Place(t, Centre, new Vector2(x, y), new Vector2(w, h));
                if (t.GetComponent<Selectable>() != null && t.GetComponent<Graphic>() == null) t.gameObject.AddComponent<Image>();
            }
            Scenes.Place(d.content_panel.transform, new Vector2(0, 0.5f), Vector2.zero, new Vector2(600, 80));
            Scenes.Grid(d.content_panel.transform, new Vector2(80, 80), new Vector2(10, 0));
            Scenes.Place(d.specialCameraButton.transform, new Vector2(0, 1), Vector2.zero, new Vector2(80, 80));
            Scenes.Place(d.scrollbar.transform, new Vector2(0.5f, 0), Vector2.zero, new Vector2(600, 16));
            d.scrollbar.gameObject.AddComponent<Image>();
            return root;
        }

        /// <summary>The style check list (DropdownCheckbox): its row template, scroll view (at the right of the list's label,
        /// holding the content its rows go to; the button and a pointer leaving the list hide it), label and the button
        /// over the label.</summary>
        static DropdownCheckbox StyleChecks(GameObject styles)
        {
            var c = styles.AddComponent<DropdownCheckbox>();
            c.template = (RectTransform)Node("template", styles).transform;
            Scenes.Fill(Node<Text>("Label", Scenes.Fill(Node<Toggle>("Toggle", c.template.gameObject)).gameObject));   // a row: its check box and name
            c.template.gameObject.SetActive(false);   // the hidden row the list copies
            c.scrollRectView = (RectTransform)Node("scrollRectView", styles).transform;
            Scenes.Place(c.scrollRectView, Vector2.one, new Vector2(160, 0), new Vector2(160, 90));
            c.content = Scenes.Fill((RectTransform)Node("content", c.scrollRectView.gameObject).transform);
            Scenes.Grid(c.content, new Vector2(160, 30), Vector2.zero);   // the rows one under another
            c.laberText = Scenes.Fill(Node<Text>("laberText", styles));
            c.onclickButton = Scenes.Fill(ImageButton("onclickButton", styles));
            return c;
        }

        static Button LabelledButton(string name, GameObject parent)
        {
            GameObject go = Node(name, parent);
            Node<Text>("Text", go);
            return go.AddComponent<Button>();
        }

        static GameObject Node(string name, GameObject parent) { return Part(parent, name); }
        static T Node<T>(string name, GameObject parent) where T : Component { return Part(parent, name).AddComponent<T>(); }
        static GameObject UiNode(string name, Transform parent) { return Part(parent.gameObject, name); }
        static T Add<T>(string name, Transform parent) where T : Component { return Part(parent.gameObject, name).AddComponent<T>(); }

        /// <summary>A GalbevelUIButton with an image and a label, as the button prefab has them.</summary>
        static TorlaDex.Components.GalbevelUIButton UiButton(string name, Transform parent, string text = null)
        {
            var b = Add<TorlaDex.Components.GalbevelUIButton>(name, parent);
            b.imageView = Scenes.Fill(Add<Image>("Image", b.transform));
            b.textView = Scenes.Fill(Add<Text>("Text", b.transform));
            if (text != null) b.Text = text;
            return b;
        }

        /// <summary>A UI prefab asset: under an inactive holder out of the scene, so its scripts don't run until it is
        /// instantiated.</summary>
        static GameObject ScreenAsset(string name)
        {
            if (s_screenAssets == null) { s_screenAssets = new GameObject("ScreenPrefabAssets"); s_screenAssets.SetActive(false); Engine.Unroot(s_screenAssets); }
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(s_screenAssets.transform, false);
            return go;
        }
    }
}
