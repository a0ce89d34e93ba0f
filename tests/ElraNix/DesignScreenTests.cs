// ElraNix 1.2, the design mode: the design screen (DesignUI: save over the user's own design or as a new one,
// the camera views, exit to the main page, the design's QR code) and the snapshot panel (SaveImagePanelManager: an
// effect image of the view uploaded to the design, a panorama written), the save dialog's thumbnail row, the
// effect-image sidebar, a press in the 3D view (the panels at the screen's edges), the Delete key and the save
// panel's style choice (DesignSave) of a design opened from a plan. The scene is the Player's first scene ("empty"),
// which holds the design page in design mode; the floor plan being designed is the one the plan editor handed over
// (PaintHouseDataLoader).
using System.Linq;
using ElraNix;
using ElraNix.DataNotConfuser;
using ElraNix.ImageList;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DesignScreenTests : ElraNixRun
    {
        DesignUI design;

        public DesignScreenTests()
        {
            SignIn();
            StartMain();
            PaintHouseDataLoader.m_pJsonHouseType = AutoInterface.GetHouseTypeInfo("11");
        }

        /// <summary>Enters design mode, which shows the design page (with its effect-image sidebar).</summary>
        void OpenDesign()
        {
            UIManager.instance.gotoDesign();
            design = DesignUI.instance;
            Frames(1);
        }

        public override void Dispose()
        {
            PaintHouseDataLoader.m_pJsonHouseType = null;
            SelectedSaveImageType.m_SelectedSaveImageType = null;
            Input.mousePosition = Vector3.zero;
            base.Dispose();
        }

        void ClickDesign(string button) { Click(Get<Button>(design, button)); }

        [Fact]
        public void SaveOverwritesTheUsersOwnDesignElseSavesAsNewAndExitGoesToTheMainPage()
        {
            OpenDesign();
            // without an effect image the save asks for one first
            ClickDesign("m_SaveSceneButton");
            Assert.NotNull(GalbevelUIManager.Instance.GetGameObjectByName("NoticePanelPrefab"));
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)"));

            // the design as the snapshot leaves it: made the user's on the server, with an effect image
            HouseDesignManager manager = HouseDesignManager.instance;
            manager.CheckHouseDesignContent();
            manager.JsonImageList.Add(new JsonImage { id = "1", image_small = "placeholder/s.png", image_big = "placeholder/b.png" });
            ClickDesign("m_SaveSceneButton");
            var dialog = GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)").GetComponent<MCtrlSaveDesign>();
            Assert.Equal(SaveType.OverwriteSaveHouseDesign, Get<SaveType>(dialog, "m_SaveType"));
            // the pointer over the thumbnail row: with a few thumbnails its scroll bar and scrolling are off
            var panel = dialog.GetComponent<TorlaDex.Components.Complex.SaveMyDesignPanel>();
            int errors = Errors;
            Input.mousePosition = panel.specialCameraButton.imageView.rectTransform.position;
            Frames(1);
            Assert.Equal(errors, Errors);
            Assert.False(panel.scrollbar.gameObject.activeSelf);
            Assert.False(panel.scrollrectpanel.GetComponent<ScrollRect>().enabled);
            Assert.True(dialog.isQuitWhenSave);
            Assert.Same(manager.CurrentHouseDesignContent.jsonSampleHouse, Get<JsonSampleHouse>(dialog, "m_SampleHouse"));

            // another user's design (as one opened from the show flats carries its owner) is saved as a new one
            manager.CurrentHouseDesignContent.jsonSampleHouse.belong_user = "2";
            ClickDesign("m_SaveSceneButton");
            Assert.Equal(SaveType.SavaAsNewHouseDesign, Get<SaveType>(dialog, "m_SaveType"));

            // bird's-eye and back to 3D, pressed on the bar through the pointer
            Ui.Press(Get<Button>(design, "mTopViewButton"));
            Assert.Equal(SViewManage.view.BridView, SViewManage.instance.GetViewMode());
            Ui.Press(Get<Button>(design, "m3DViewButton"));
            Assert.Equal(SViewManage.view.D3, SViewManage.instance.GetViewMode());

            // exit asks first; on OK the design is dropped and the main page loads
            ClickDesign("m_ExitDesignButton");
            var box = Object.FindObjectsOfType<GalbeZo.UIView.MessageBoxView>().Single();
            Assert.Equal("亲，确定直接退出设计，不进行保存么？", box.txtMessage.text);
            Assert.NotNull(manager.CurrentHouseDesignContent);
            Click(box.btnOK);
            Assert.False(DesignSave.instance.gameObject.activeSelf);   // the save panel's style choice is put away
            Assert.Null(manager.CurrentHouseDesignContent);
            Assert.Empty(manager.JsonImageList);
            Assert.Equal(InterfaceMode.ViewMode, VRRoomMainUI2.instance.MInterfaceMode);
            Frames(1);
            Assert.Equal("empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SaveWithAnEffectImageButNoDesignContentYetOpensTheDialogAsNew()
        {
            OpenDesign();
            // an effect image is pending while the design has no content yet (a snapshot that ended after the last design was dropped)
            HouseDesignManager.instance.JsonImageList.Add(new JsonImage { id = "1", image_small = "placeholder/s.png", image_big = "placeholder/b.png" });
            ClickDesign("m_SaveSceneButton");
            var dialog = GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)").GetComponent<MCtrlSaveDesign>();
            Assert.Equal(SaveType.SavaAsNewHouseDesign, Get<SaveType>(dialog, "m_SaveType"));
        }

        [Fact]
        public void SnapshotUploadsTheEffectImageToTheDesign()
        {
            OpenDesign();
            ClickDesign("m_pSnapShotBtn");
            GameObject shown = GalbevelUIManager.Instance.GetGameObjectByName("SaveImagePanel");
            var save = shown.GetComponent<SaveImagePanelManager>();
            Frames(2);
            Assert.Equal("效果图", Get<Text>(save, "m_TitleText").text);
            Assert.NotNull(Get<Image>(save, "m_DisplayCaptureResult").sprite);

            // no size chosen: nothing is saved
            Click(Get<Button>(save, "m_SaveButton"));
            Frames(5);
            Assert.Null(HouseDesignManager.instance.CurrentHouseDesignContent);

            Click(shown.GetComponentInChildren<SelectedSaveImageType>().GetComponent<Button>());
            Click(Get<Button>(save, "m_SaveButton"));
            RunUntil(() => HouseDesignManager.instance.JsonImageList.Count == 1, "effect image saved");

            // the design was made the user's on the server, and the image is in its album
            JsonSampleHouse room = HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse;
            Assert.Equal("1", room.belong_user);
            Assert.Equal("11", room.from_id);
            JsonImage image = HouseDesignManager.instance.JsonImageList[0];
            var detail = App1<HouseDetailsJson>(UrlManager.GetHouseDetailsUrl(), "house_id", room.id).data;
            Assert.Equal(image.image_big, detail.house_img_effect.Single().effect_img_big);
            var big = new WWW(image.image_big);
            RunUntil(() => big.isDone, "big image");
            Assert.Null(big.error);
            Assert.NotEqual(image.image_small, image.image_big);
            Frames(1);
            Assert.False(shown);
        }

        [Fact]
        public void ASnapshotSavedInDesignModeShowsInTheEffectImageSidebar()
        {
            OpenDesign();
            var view = ElraNix.ImageList.ImageList.Instance.listview;
            Assert.Empty(view.content.GetComponentsInChildren<RightImageView>());
            ClickDesign("m_pSnapShotBtn");
            var save = GalbevelUIManager.Instance.GetGameObjectByName("SaveImagePanel").GetComponent<SaveImagePanelManager>();
            Frames(2);
            Click(save.GetComponentInChildren<SelectedSaveImageType>().GetComponent<Button>());
            Click(Get<Button>(save, "m_SaveButton"));
            RunUntil(() => HouseDesignManager.instance.JsonImageList.Count == 1, "effect image saved");
            Frames(1);
            RightImageView shown = view.content.GetComponentsInChildren<RightImageView>().Single();
            RunUntil(() => Get<ImageLoader>(shown, "mImageLoader").loadState == LoadingState.Loaded, "sidebar picture");
        }

        [Fact]
        public void APanoramaSaveWritesItsPictureAndTheShareButtonShowsTheDesignsQRCode()
        {
            OpenDesign();
            HouseDesignManager.instance.CheckHouseDesignContent();   // the design, made the user's on the server
            System.IO.File.Delete(Config.PathFullViewImg);
            ClickDesign("m_pSnapShotBtn");
            var save = GalbevelUIManager.Instance.GetGameObjectByName("SaveImagePanel").GetComponent<SaveImagePanelManager>();
            Assert.False(TransMove.instance.enabled);   // the viewer stands still while the panel is open
            Frames(2);
            Click(Get<Button>(save, "m_SaveVRImageButton"));
            Click(save.GetComponentInChildren<SelectedSaveImageType>().GetComponent<Button>());
            Click(Get<Button>(save, "m_SaveButton"));
            RunUntil(() => !save, "panorama saved");
            var png = new Texture2D(2, 2);
            png.LoadImage(System.IO.File.ReadAllBytes(Config.PathFullViewImg));
            Assert.Equal((800, 400), (png.width, png.height));
            Assert.True(TransMove.instance.enabled);

            // the design page's share button shows the design's QR code
            ClickDesign("m_pShareQRCode");
            var share = GalbevelUIManager.Instance.GetGameObjectByName("ShareQRCodeUI").GetComponent<ShareQRCodeUI>();
            Assert.Equal(("house", HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.id), (share.type, share.id));
            RunUntil(() => share.GetComponentInChildren<ImageLoader>().loadState == LoadingState.Loaded, "QR code");
            Assert.True(share.GetComponentInChildren<Image>().sprite.texture.width > 2);
        }

        [Fact]
        public void SidebarListsTheEffectImagesSetsTheCoverAndDeletes()
        {
            // the design with one effect image uploaded, as the snapshot leaves it
            HouseDesignManager manager = HouseDesignManager.instance;
            manager.CheckHouseDesignContent();
            string room = manager.CurrentHouseDesignContent.jsonSampleHouse.id;
            Assert.True(AutoInterface.AddSampleHousePhoto(room, out JsonImage image, BaseUrl + "placeholder/s.png", BaseUrl + "placeholder/b.png"));
            manager.JsonImageList.Add(image);
            // the sidebar lists the design's images when design mode shows it
            OpenDesign();
            var list = ElraNix.ImageList.ImageList.Instance;
            var view = list.listview;

            RightImageView shown = view.content.GetComponentsInChildren<RightImageView>().Single();
            RunUntil(() => Get<ImageLoader>(shown, "mImageLoader").loadState == LoadingState.Loaded, "sidebar picture");
            Assert.Equal(169f, list.rootLayout.preferredHeight);
            Assert.False(list.buttonRoom.gameObject.activeSelf);

            // the pointer over the picture shows the cover and delete buttons; the cover becomes the design's picture
            Assert.False(Get<Button>(shown, "mDeleteButton").gameObject.activeSelf);
            Input.mousePosition = new Vector3(shown.transform.position.x, shown.transform.position.y, 0);
            Frames(1);
            Assert.True(Get<Button>(shown, "mSetAsCoverImageButton").gameObject.activeSelf);
            Assert.True(Get<Button>(shown, "mDeleteButton").gameObject.activeSelf);
            Click(Get<Button>(shown, "mSetAsCoverImageButton"));
            RunUntil(() => App1<HouseListData>(UrlManager.GetDesignListUrl()).data.list.Single(h => h.house_id == room).img_house == image.image_big, "cover set");

            // deleting takes it out of the design and its album, and the sidebar empties
            Click(Get<Button>(shown, "mDeleteButton"));
            RunUntil(() => App1<HouseDetailsJson>(UrlManager.GetHouseDetailsUrl(), "house_id", room).data.house_img_effect.Count == 0, "image deleted");
            Assert.Empty(manager.JsonImageList);
            RunFor(0.2f);
            Assert.Empty(view.content.GetComponentsInChildren<RightImageView>());
        }

        [Fact]
        public void ADesignOpenedFromAPlanTicksItsHousesStylesOnTheSavePanelAndSaveAsNewListsTheStyleNames()
        {
            // a design opened from a plan whose house has the styles 1 and 3 (its load reloads the scene)
            string plan = AutoInterface.AddHouseType(new JsonHouseType { name = "两种风格", house_2Djson = House.PlanJson, style = "1,3" });
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(AutoInterface.GetHouseTypeInfo(plan), null), 1);
            RunUntil(() => DesignSave.instance.m_IsStyleLoaded, "the save panel's styles");
            var toggles = Get<Transform>(DesignSave.instance, "m_StyleParent").GetComponentsInChildren<Toggle>(true);
            Assert.Equal(new[] { ("1", true), ("2", false), ("3", true) }, toggles.Select(t => (t.name, t.isOn)));
            Ui.Press(toggles[1]);   // the user ticks the second style too
            Assert.True(toggles[1].isOn);
            // the save-as-new dialog's style list holds the server's style names
            RunUntil(() => DesignUI.instance && DesignUI.instance.isActiveAndEnabled, "the design page");
            Ui.Press(Get<Button>(DesignUI.instance, "m_SaveAsNewButton"));
            var dialog = GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)").GetComponent<TorlaDex.Components.Complex.SaveMyDesignPanel>();
            RunUntil(() => dialog.dropdownStyles.checkBoxData.Count > 0, "the dialog's styles");
            Assert.Equal(new[] { "现代", "北欧", "中式" }, dialog.dropdownStyles.checkBoxData.Keys.Select(t => t.text));
        }

        /// <summary>A model placed as the mall places it: its box collider and placement target, its product, and
        /// saved in the design.</summary>
        static GameObject Placed(ProductBaseData product)
        {
            var model = new GameObject(product.model_name);
            model.AddComponent<BoxCollider>();
            model.AddComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>();
            model.AddComponent<ProductBaseDataBehaviour>().setData(product);
            HouseDesignManager.instance.saveGameObject2Dict(product, model);
            return model;
        }

        [Fact]
        public void APressInTheMiddleOfThe3DViewReachesItPastThePanels()
        {
            OpenDesign();
            GameObject sofa = Placed(new ProductBaseData { goods_id = "502", model_name = "sofa_502" });
            sofa.transform.position = new Vector3(3, 0, 3);   // off the view's middle
            var target = sofa.GetComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>();
            target.IsSelected = true;
            Frames(1);
            // a press on the empty middle of the 3D view (no panel over it) lets the selected sofa go
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Ui.Tap(KeyCode.Mouse0);
            Assert.False(target.IsSelected);
        }

        [Fact]
        public void DeleteKeyTakesTheSelectedFurnitureOutOfTheDesign()
        {
            OpenDesign();
            // two copies of one sofa, each placement with its own product record: both kept under the first
            var first = new ProductBaseData { goods_id = "502", model_name = "sofa_502" };
            GameObject a = Placed(first), b = Placed(new ProductBaseData { goods_id = "502", model_name = "sofa_502" });
            Frames(1);
            var placed = HouseDesignManager.instance.data_obj_list_dict;
            Assert.Equal(new[] { a, b }, placed[first]);

            b.GetComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>().IsSelected = true;
            Ui.Tap(KeyCode.Delete);
            Frames(1);
            Assert.False(b);
            Assert.True(a);
            Assert.Equal(new[] { a }, placed[first]);
        }
    }
}
