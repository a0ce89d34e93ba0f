// A mall tile dragged into the 3D house (mctrl_leftsidebar_mall's processDrag / processEndDrag). The design
// scene as it stands when the sidebar is used: the model and house-design managers, a main camera inside the
// built house (the one-room plan of tests/House) and the sidebar on the mall. The mouse is moved through Input,
// as a device would: pressed on a tile's icon, dragged out of the sidebar over the house and released. Furniture
// is downloaded (ModelManager, from the stand-in at the bundles' setting; a bundle holds a blank model of its name)
// and stood at the drop point; wallpaper, floor boards
// and skirting set the material of the wall or floor they are dropped on, creating the wallpaper or skirting line.
using System;
using System.Linq;
using EvteRex;
using EvteRex.Elements;
using EvteRex.Elements.Hard;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using ElraNix;
using ElraNix.DataNotConfuser;
using Tests.UI;
using TorsaNor;
using TorsaNor.UI.itemview;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Mall
{
    public class DropTests : MallRun
    {
        readonly Sidebar s;
        readonly Camera cam;
        readonly SampleHouseDocument doc;

        public DropTests()
        {
            StartMain();
            cam = Camera.main;
            GameObject camera = cam.gameObject;
            camera.transform.position = new Vector3(1.0f, 1.6f, 0.5f);
            camera.transform.rotation = Quaternion.Euler(25, 0, 0);
            doc = House.Import();
            BuildTests.Build(doc);

            s = MallUi.Build();
            Frames(2);
            Ui.Click(s.View.galbevel_mallButton);
            Until(() => MallUi.Holds(s.Tiles[0], "实木双人床") && s.Mall.galbevelUITreeView_catalog.content.transform.childCount > 0, "mall opened");
        }

        /// <summary>Lists a catalogue of the tree (a top-level row) and waits until the first tile holds its product.</summary>
        void List(string catalogue, string product)
        {
            Ui.Click(s.TreeRow(catalogue));
            Until(() => MallUi.Holds(s.Tiles[0], product), catalogue + " listed");
        }

        /// <summary>A screen point (not over the sidebar) whose ray first meets the given kind of element.</summary>
        Vector3 PointOn<T>() where T : Element { return PointOn(e => e is T); }
        /// <summary>... that is the given element, on its face of the given normal if one is given.</summary>
        Vector3 PointOn(Func<Element, bool> what, Vector3? facing = null)
        {
            for (int y = 1000; y > 0; y -= 60)
                for (int x = 900; x < 1900; x += 60)
                {
                    var p = new Vector3(x, y, 0);
                    var under = new System.Collections.Generic.List<RaycastResult>();
                    EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = p }, under);
                    if (under.Count > 0 && under[0].gameObject.GetComponent<Collider>() == null) continue; // the sidebar
                    if (Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit, 100f)
                        && hit.collider.GetComponent<ElementBehaviour>() is ElementBehaviour b && what(b.Element)
                        && (facing == null || Vector3.Dot(hit.normal, facing.Value) > 0.99f)) return p;
                }
            throw new InvalidOperationException("nothing such in view");
        }

        /// <summary>Presses the tile's icon, drags it out of the sidebar to the point and releases it there; whileOver
        /// runs before the release, with the dragged copy of the icon.</summary>
        static void Drag(mui_itemview_commodity tile, Vector3 to, Action<GameObject> whileOver = null)
        {
            Vector3 from = tile.iconview.rectTransform.position;
            Input.mousePosition = from;
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(1);
            for (int i = 1; i <= 6; i++) { Input.mousePosition = from + (to - from) * (i / 6f); Frames(1); }
            whileOver?.Invoke(tile.dragEffect.M_DraggingIcon);
            Input.SetKey(KeyCode.Mouse0, false);
            Frames(1);
        }

        static Color Outline(GameObject icon) { return icon.GetComponent<Outline>().effectColor; }

        [Fact]
        public void FurnitureDroppedOnTheFloorIsDownloadedAndStoodWhereItWasDropped()
        {
            Vector3 point = PointOn<Floor>();
            Physics.Raycast(cam.ScreenPointToRay(point), out RaycastHit floor, 100f);
            Color over = Color.clear;
            Drag(s.Tiles[0], point, icon => over = Outline(icon));
            Assert.Equal(Color.green, over);

            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count > 0, "the bed placed");
            GameObject bed = HouseDesignManager.instance.data_obj_list_dict.Values.Single().Single();
            Assert.StartsWith("bed_501", bed.name);
            Assert.Equal(floor.point + new Vector3(0, 0.01f, 0), bed.transform.position);
            Assert.Equal(new Vector3(0.001f, 0.001f, 0.001f), bed.transform.localScale);
            Assert.NotNull(bed.GetComponent<Target_UnityBoxCollider>());
            ProductBaseData product = bed.GetComponent<ProductBaseDataBehaviour>().productBaseData;
            Assert.Equal(("501", "实木双人床", "bed_501"), (product.goods_id, product.goods_name, product.model_name));
            Assert.Same(product, HouseDesignManager.instance.data_obj_list_dict.Keys.Single());
        }

        static void Press(TorlaDex.Components.GalbevelUIButton b)
        {
            ExecuteEvents.Execute(b.gameObject, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Presses and releases the left button at a screen point.</summary>
        static void ClickAt(Vector3 at)
        {
            Input.mousePosition = at;
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, false);
            Frames(1);
        }

        [Fact]
        public void ADroppedBedIsSelectedMeasuredMovedTurnedAndDeletedWithTheDeleteKey()
        {
            if (!RunStartHooks()) GarlaRia.ReferenceLineHelper._init();   // an earlier test's unload took the start's helper
            new GameObject("MiaoHoseManager").AddComponent<MiaoHoseManager>();   // the Delete key's manager
            Drag(s.Tiles[0], PointOn<Floor>());
            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count > 0, "the bed placed");
            GameObject bed = HouseDesignManager.instance.data_obj_list_dict.Values.Single().Single();
            Assert.True(bed.activeInHierarchy);
            Frames(2);
            Vector3 at = cam.WorldToScreenPoint(bed.GetComponent<BoxCollider>().bounds.center);
            ClickAt(new Vector3(at.x, at.y, 0));
            var target = bed.GetComponent<Target_UnityBoxCollider>();
            Assert.True(target.IsSelected);
            // its dimension line: from its box to the far wall (its inner face at z = 2.9), not 0.00 from inside the box
            Frames(2);
            Assert.Equal((2.9f - bed.transform.position.z - 0.0005f).ToString("0.00") + "m", GUI.s_labels.Single().text);

            // the control view beside it moves it half a metre to the camera's left and turns it by 5-degree steps; the lines
            // follow: now also to the left wall (its inner face at x = 0.1)
            var view = UnityEngine.Object.FindObjectOfType<GalbeZo.UIView.ControlView_furniturePut>();
            Press(view.btn_mov_x);
            Press(view.sbtn_mov_x);
            Frames(2);
            Assert.Equal(new Vector3(0.3f, 0.01f, 2.6f).ToString(), bed.transform.position.ToString());
            Assert.Equal(new[] { (bed.transform.position.x - 0.1f - 0.0005f).ToString("0.00") + "m", (2.9f - bed.transform.position.z - 0.0005f).ToString("0.00") + "m" },
                GUI.s_labels.Select(l => l.text).OrderBy(t => t));
            Press(view.btn_rot_xz);
            Press(view.sbtn_rot_xz);
            Press(view.sbtn_rot_xz);
            Assert.Equal(10f, bed.transform.eulerAngles.y, 3);

            // the Delete key takes it out of the scene and the design
            Assert.True(target.IsSelected);
            Ui.Tap(KeyCode.Delete);
            Frames(1);
            Assert.True(bed == null);
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict.Values.SelectMany(l => l));
        }

        [Fact]
        public void ACeilingLampHangsUnderTheDropPointAndCarriesItsProductLikeTheOthers()
        {
            List("灯具", "水晶吊灯");
            cam.transform.rotation = Quaternion.Euler(-50, 0, 0);
            Vector3 point = PointOn<Ceiling>();
            Physics.Raycast(cam.ScreenPointToRay(point), out RaycastHit ceiling, 100f);
            Drag(s.Tiles[0], point);
            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count > 0, "the lamp placed");
            GameObject lamp = HouseDesignManager.instance.data_obj_list_dict.Values.Single().Single();
            // it hangs under the ceiling by the height of its box (scaled as every placed model, to 0.001)
            Assert.Equal(new Vector3(0.001f, 0.001f, 0.001f), lamp.transform.localScale);
            Assert.Equal(ceiling.point - new Vector3(0, lamp.GetComponent<BoxCollider>().size.y * 0.001f, 0), lamp.transform.position);
            Assert.NotNull(lamp.GetComponent<Target_UnityBoxCollider>());

            // it carries its product, as the Delete key's removal from the design reads it
            Assert.Equal("504", lamp.GetComponent<ProductBaseDataBehaviour>()?.productBaseData.goods_id);

            // a second one dropped on the first (no element of the house) is turned away: no lamp, no fault
            int errors = Errors;
            Vector3 at = cam.WorldToScreenPoint(lamp.GetComponent<BoxCollider>().bounds.center);
            Drag(s.Tiles[0], new Vector3(at.x, at.y, 0));
            Seconds(0.5f);
            Assert.Equal((1, errors), (HouseDesignManager.instance.data_obj_list_dict.Values.Sum(l => l.Count), Errors));
            HouseDesignManager.instance.removeProductInstanceFromDict(lamp);
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict.Values.SelectMany(l => l));
        }

        [Fact]
        public void APictureHangsOnTheWallFacingTheRoomAndACurtainOnTheWallHangsAtItsWindow()
        {
            List("装饰类", "抽象装饰画");
            Vector3 point = PointOn<SingleWall>();
            Physics.Raycast(cam.ScreenPointToRay(point), out RaycastHit wall, 100f);
            Drag(s.Tiles[0], point);
            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count == 1, "the picture placed");
            GameObject picture = HouseDesignManager.instance.data_obj_list_dict.Values.Single().Single();
            Assert.Equal(wall.point + new Vector3(0, 0.01f, 0), picture.transform.position);
            // flat on the wall: its up axis out of the wall along the wall's normal, its forward upright
            Assert.True(Vector3.Distance(wall.normal, picture.transform.up) < 1e-3f, picture.transform.up.ToString());
            Assert.True(Vector3.Distance(Vector3.up, picture.transform.forward) < 1e-3f, picture.transform.forward.ToString());
            Assert.Equal("509", picture.GetComponent<ProductBaseDataBehaviour>().productBaseData.goods_id);

            // a curtain dropped on the far wall's wallpaper goes to the wall's window: on the floor under it, 1.2 times its
            // width, as high as the wall less 0.1, facing into the room
            List("窗帘", "棉麻窗帘");
            Drag(s.Tiles[0], PointOn(FarFace, Vector3.back));
            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count == 2, "the curtain placed");
            GameObject curtain = HouseDesignManager.instance.data_obj_list_dict.Values.Select(l => l.Single()).Single(g => g != picture);
            Window window = doc.listWindow.Single();
            Vector3 under = ElementBehaviour.FindElementBehaviour(window).transform.position;
            Assert.Equal(under.x, curtain.transform.position.x, 3);
            Assert.Equal(0.01f, curtain.transform.position.y, 3);
            float box = curtain.GetComponent<BoxCollider>().size.x;
            Assert.Equal((float)window.Width * 1.2f / box, curtain.transform.localScale.x, 3);
            Assert.Equal((float)doc.listSingleWall[2].Height - 0.1f, curtain.transform.localScale.y * curtain.GetComponent<BoxCollider>().size.y, 3);
            Assert.Equal(1f, Mathf.Abs(Vector3.Dot(curtain.transform.forward, Vector3.forward)), 3);
        }

        [Fact]
        public void AProductWithoutAModelShowsRedAndPlacesNothing()
        {
            Ui.Click(((TorlaDex.Views.GalbevelUIPaginationView_t3_f14)s.Mall.galbevelUIPaginationView).page_next.GetComponent<Button>());
            Until(() => MallUi.Holds(s.Tiles[1], "圆形茶几"), "the second page");
            Color over = Color.clear;
            Drag(s.Tiles[1], PointOn<Floor>(), icon => over = Outline(icon));
            Assert.Equal(Color.red, over);
            Seconds(0.5f);
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict);
            Assert.Empty(ModelManager.instance.modelManagerDict);
        }

        /// <summary>The far wall's face into the room (the import covers it with wallpaper and skirting).</summary>
        bool FarFace(Element e)
        {
            var on = e as Wallpaper;
            return on != null && SampleHouseDocumentToolkit.FindSingleWall(doc, on.WallLeft, on.WallRight) == doc.listSingleWall[2];
        }

        static SkirtingLine[] LinesOf(SampleHouseDocument doc, SingleWall wall)
        {
            return doc.listSkirtingLine.Where(k => SampleHouseDocumentToolkit.FindSingleWall(doc, k.WallLeft, k.WallRight) == wall).ToArray();
        }

        [Fact]
        public void WallpaperFloorBoardsAndSkirtingDroppedOnTheHouseSetItsMaterials()
        {
            int papers = doc.listWallpaper.Count, lines = doc.listSkirtingLine.Count;

            // on the room's faces: the wallpaper, the floor and the skirting line there take the product's pictures
            List("墙纸", "米色无纺布墙纸");
            Color over = Color.clear;
            Drag(s.Tiles[0], PointOn(FarFace, Vector3.back), icon => over = Outline(icon));
            Assert.Equal(Color.green, over);
            Wallpaper paper = doc.listWallpaper.Single(FarFace);
            Assert.Equal((BaseUrl + "placeholder/texture_505.png", UrlType.NetworkFile), (paper.Material.DiffuseMap.UrlString, paper.Material.DiffuseMap.Type));
            Assert.Equal(BaseUrl + "placeholder/bump_505.png", paper.Material.NormalMap.UrlString);

            List("地面", "橡木复合地板");
            Drag(s.Tiles[0], PointOn<Floor>());
            Assert.Equal(BaseUrl + "placeholder/goods_506.png", doc.listFloor.Single().Material.DiffuseMap.UrlString);

            List("踢脚线", "实木踢脚线");
            Drag(s.Tiles[0], PointOn(FarFace, Vector3.back));
            string wood = BaseUrl + "placeholder/goods_507.png";
            Assert.Equal(wood, LinesOf(doc, doc.listSingleWall[2]).Single().Material.DiffuseMap.UrlString);
            Assert.Equal((papers, lines), (doc.listWallpaper.Count, doc.listSkirtingLine.Count));

            // on the bare outer face of the door's wall (seen from outside): skirting twice, then wallpaper, make the
            // face's skirting line and wallpaper, each once in the document and once in the scene
            cam.transform.position = new Vector3(2.5f, 1.2f, -3f);
            cam.transform.rotation = Quaternion.Euler(15, 0, 0);
            SingleWall doorWall = doc.listSingleWall[0];
            Drag(s.Tiles[0], PointOn(e => e == doorWall, Vector3.back));
            Drag(s.Tiles[0], PointOn(e => e == doorWall, Vector3.back));
            SkirtingLine outer = LinesOf(doc, doorWall).Single(k => k.Material.DiffuseMap.UrlString == wood);
            Assert.Equal(lines + 1, doc.listSkirtingLine.Count);
            List("墙纸", "米色无纺布墙纸");
            Drag(s.Tiles[0], PointOn(e => e == doorWall, Vector3.back));
            Assert.Equal(papers + 1, doc.listWallpaper.Count);
            Assert.Equal(BaseUrl + "placeholder/texture_505.png", doc.listWallpaper.Last().Material.DiffuseMap.UrlString);
            Frames(2);
            Assert.Equal(doc.listSkirtingLine.Count, UnityEngine.Object.FindObjectsOfType<ElementBehaviour>().Count(b => b.Element is SkirtingLine));
            Assert.Equal(doc.listWallpaper.Count, UnityEngine.Object.FindObjectsOfType<ElementBehaviour>().Count(b => b.Element is Wallpaper));
        }
    }
}
