// Job 31: a mall tile dragged into the 3D house (mctrl_leftsidebar_mall's processDrag / processEndDrag). The design
// scene as it stands when the sidebar is used: the model and house-design managers, a main camera inside the
// built house (the one-room plan of tests/House) and the sidebar on the mall. The mouse is moved through Input,
// as a device would: pressed on a tile's icon, dragged out of the sidebar over the house and released. Furniture
// is downloaded (ModelManager, from Unity's cache, where an earlier session left its bundle: the bundles' host is
// not served here; a bundle holds a blank model of its name) and stood at the drop point; wallpaper, floor boards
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
            var managers = new GameObject("ModelManager");
            managers.AddComponent<ModelManager>();
            managers.AddComponent<AssetBundleDownloader>();
            new GameObject("HouseDesignManager").AddComponent<HouseDesignManager>();
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            cam = camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(1.0f, 1.6f, 0.5f);
            camera.transform.rotation = Quaternion.Euler(25, 0, 0);
            doc = House.Import();
            BuildTests.Build(doc);

            Events();
            s = MallUi.Build(Canvas().transform);
            Frames(2);
            Ui.Click(s.View.galbevel_mallButton);
            Until(() => Holds(s.Tiles[0], "实木双人床") && s.Mall.galbevelUITreeView_catalog.content.transform.childCount > 0, "mall opened");
        }

        /// <summary>Lists a catalogue of the tree (a top-level row) and waits until the first tile holds its product.</summary>
        void List(string catalogue, string product)
        {
            Ui.Click(s.TreeRow(catalogue));
            Until(() => Holds(s.Tiles[0], product), catalogue + " listed");
        }

        static bool Holds(mui_itemview_commodity tile, string product)
        {
            Ui.Click(tile.infoButton);
            var pop = UnityEngine.Object.FindObjectsOfType<GalbeZo.UIView.mui_furniture_infoview>().LastOrDefault();
            bool holds = pop != null && pop.content.GoodsTitle.text == product;
            if (pop != null) Ui.Click(pop.content.backMaskButton);
            Frames(1);
            return holds;
        }

        /// <summary>A screen point (away from the sidebar) whose ray first meets the given kind of element.</summary>
        Vector3 PointOn<T>() where T : Element
        {
            for (int y = 1000; y > 0; y -= 60)
                for (int x = 900; x < 1900; x += 60)
                {
                    var p = new Vector3(x, y, 0);
                    if (Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit, 100f)
                        && hit.collider.GetComponent<ElementBehaviour>()?.Element is T) return p;
                }
            throw new InvalidOperationException("no " + typeof(T).Name + " in view");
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

        static void Cache(string model)
        {
            Caching.Put(UrlManager.getAbURLForAssetBundle(model), 0, new byte[] { 1 });
        }

        [Fact]
        public void FurnitureDroppedOnTheFloorIsDownloadedAndStoodWhereItWasDropped()
        {
            Cache("bed_501");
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

        [Fact]
        public void ACeilingLampHangsUnderTheDropPointAndCarriesItsProductLikeTheOthers()
        {
            Cache("lamp_504");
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
            HouseDesignManager.instance.removeProductInstanceFromDict(lamp);
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict.Values.SelectMany(l => l));
        }

        [Fact]
        public void AProductWithoutAModelShowsRedAndPlacesNothing()
        {
            Ui.Click(((TorlaDex.Views.GalbevelUIPaginationView_t3_f14)s.Mall.galbevelUIPaginationView).page_next.GetComponent<Button>());
            Until(() => Holds(s.Tiles[1], "圆形茶几"), "the second page");
            Color over = Color.clear;
            Drag(s.Tiles[1], PointOn<Floor>(), icon => over = Outline(icon));
            Assert.Equal(Color.red, over);
            Seconds(0.5f);
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict);
            Assert.Empty(ModelManager.instance.modelManagerDict);
        }

        [Fact]
        public void WallpaperFloorBoardsAndSkirtingDroppedOnTheHouseSetItsMaterials()
        {
            SingleWall farWall = doc.listSingleWall[2];
            int papers = doc.listWallpaper.Count;

            List("墙纸", "米色无纺布墙纸");
            Color over = Color.clear;
            Drag(s.Tiles[0], PointOn<SingleWall>(), icon => over = Outline(icon));
            Assert.Equal(Color.green, over);
            Assert.Equal(papers + 1, doc.listWallpaper.Count);
            Wallpaper paper = doc.listWallpaper.Last();
            Assert.Same(farWall, SampleHouseDocumentToolkit.FindSingleWall(doc, paper.WallLeft, paper.WallRight));
            Assert.Equal((BaseUrl + "placeholder/texture_505.png", UrlType.NetworkFile), (paper.Material.DiffuseMap.UrlString, paper.Material.DiffuseMap.Type));
            Assert.Equal(BaseUrl + "placeholder/bump_505.png", paper.Material.NormalMap.UrlString);

            List("地面", "橡木复合地板");
            Drag(s.Tiles[0], PointOn<Floor>());
            Assert.Equal(BaseUrl + "placeholder/goods_506.png", doc.listFloor.Single().Material.DiffuseMap.UrlString);

            // skirting dropped on the wallpaper and on a bare wall: the skirting line of each face (the house has one
            // on each face already), once in the document and once in the scene
            List("踢脚线", "实木踢脚线");
            Until(() => ElementBehaviour.FindElementBehaviour(paper)?.GetComponent<MeshCollider>() != null, "the wallpaper built");
            Drag(s.Tiles[0], PointOn<Wallpaper>());
            Drag(s.Tiles[0], PointOn<SingleWall>());
            string wood = BaseUrl + "placeholder/goods_507.png";
            Assert.Equal(2, doc.listSkirtingLine.Count(k => k.Material.DiffuseMap.UrlString == wood));
            Assert.Contains(doc.listSkirtingLine, k => k.Material.DiffuseMap.UrlString == wood
                && SampleHouseDocumentToolkit.FindSingleWall(doc, k.WallLeft, k.WallRight) == farWall);
            Assert.Equal(doc.listSkirtingLine.Count, doc.listSkirtingLine.Distinct().Count());
            Frames(2);
            Assert.Equal(doc.listSkirtingLine.Count, UnityEngine.Object.FindObjectsOfType<ElementBehaviour>().Count(b => b.Element is SkirtingLine));
        }
    }
}
