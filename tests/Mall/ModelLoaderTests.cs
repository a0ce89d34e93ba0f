// The model loader (Assets/Update_mivivia/Modules/MiaoModelLoder, started by its [RuntimeInitializeOnLoadMethod]
// hook): a product card (BriefProductInfoView2) pressed in the main screen's left panel and dragged out of it over
// the room becomes a placeholder box of the product's size (parsed from its specifications, centimetres) that
// follows the pointer over the surfaces under it while the button is held; its model downloads meanwhile
// (ModelManager, from the backend stand-in at the bundles' setting), and once the button is released the model stands where the box was and joins the design
// (HouseDesignManager). The Player's main scene, with the sample plan's house built and the main camera in its room,
// and the left panel's product card; the mouse is moved through Input.
using System.Reflection;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using Assets.Update_mivivia.Modules.MiaoModelLoder.Scripts;
using ElraNix;
using ElraNix.DataNotConfuser;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mall
{
    public class ModelLoaderTests : MallRun
    {
        readonly Camera cam;
        readonly BriefProductInfoView2 card;

        public ModelLoaderTests()
        {
            StartMain();
            LoaderRunning();
            // the sample plan's house built, the main camera in its room looking down
            cam = Camera.main;
            cam.transform.position = new Vector3(1.0f, 1.6f, 0.5f);
            cam.transform.rotation = Quaternion.Euler(25, 0, 0);
            BuildTests.Build(House.Import());
            // the main screen's product card, holding the product (nothing in the tree fills a card)
            card = Object.FindObjectOfType<BriefProductInfoView2>();
            card.m_ProductBaseData = new ProductBaseData { goods_id = "502", goods_name = "布艺三人沙发", model_name = "sofa_502", specifications = "尺寸：230*95*85" };
            Frames(1);
        }

        /// <summary>The loader's hidden object lives for the whole run in the program; the tests unload every object
        /// between tests, so when its start hook ran in an earlier test, its object is put back as the hook makes it
        /// (the hook's event handlers are static and stay).</summary>
        static void LoaderRunning()
        {
            if (RunStartHooks()) return;
            FieldInfo f = typeof(MiaoModelLoderSystem).GetField("instence", BindingFlags.NonPublic | BindingFlags.Static);
            if ((MiaoModelLoderSystem)f.GetValue(null) == null)
                f.SetValue(null, new GameObject("MiaoModelLoderSystem").AddComponent<MiaoModelLoderSystem>());
        }

        /// <summary>Where the pointer's ray at a screen point meets the house.</summary>
        Vector3 Under(Vector3 screen) { Assert.True(Physics.Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit, 100f)); return hit.point; }
        static void MoveTo(Vector3 to) { Vector3 from = Input.mousePosition; for (int i = 1; i <= 4; i++) { Input.mousePosition = from + (to - from) * (i / 4f); Frames(3); } }

        [Fact]
        public void ACardDraggedIntoTheRoomBecomesABoxOfItsSizeThenItsModelWhereItWasLeft()
        {
            Input.mousePosition = card.GetComponent<RectTransform>().position;
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(2);
            Vector3 a = new Vector3(1000, 300, 0), c = new Vector3(1400, 250, 0), onA = Under(a), onC = Under(c);
            MoveTo(a);
            Frames(5);
            MiaoModelLoderAgent box = Object.FindObjectOfType<MiaoModelLoderAgent>();
            Assert.NotNull(box);
            Assert.Equal(new Vector3(0.23f, 0.085f, 0.095f), box.GetComponent<BoxCollider>().size);
            Assert.True(Vector3.Distance(onA, box.transform.position) < 0.01f, box.transform.position.ToString());

            // on over the room and up its walls, and on to where it is left
            MoveTo(new Vector3(800, 400, 0));
            MoveTo(new Vector3(1900, 1060, 0));
            MoveTo(c);
            Frames(5);
            Input.SetKey(KeyCode.Mouse0, false);
            Until(() => HouseDesignManager.instance.data_obj_list_dict.Count > 0, "the sofa placed");

            Assert.True(box == null);
            Assert.Single(HouseDesignManager.instance.data_obj_list_dict);
            foreach (var placed in HouseDesignManager.instance.data_obj_list_dict)
            {
                GameObject sofa = placed.Value[0];
                Assert.Equal("502", ((ProductBaseData)placed.Key).goods_id);
                Assert.Null(sofa.transform.parent);
                Assert.True(Vector3.Distance(onC + new Vector3(0, 0.001f, 0), sofa.transform.position) < 0.01f, sofa.transform.position.ToString());
                Assert.Same(placed.Key, sofa.GetComponent<ProductBaseDataBehaviour>().productBaseData);
                Assert.NotNull(sofa.GetComponent<Target_UnityBoxCollider>());
            }
        }

        [Fact]
        public void AReleaseStillOverThePanelMakesNothing()
        {
            Input.mousePosition = card.GetComponent<RectTransform>().position;
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(2);
            Input.mousePosition += new Vector3(50, 0, 0);
            Frames(5);
            Input.SetKey(KeyCode.Mouse0, false);
            Frames(30);
            Assert.Null(Object.FindObjectOfType<MiaoModelLoderAgent>());
            Assert.Empty(HouseDesignManager.instance.data_obj_list_dict);
        }
    }
}
