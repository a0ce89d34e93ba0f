// demo_ui, the developer test screen, through its own OnGUI: the Player's "demo_ui" scene holds demo_ui and
// a main camera (with the Player's start hooks run, so GarlaRia's ReferenceLineHelper is there); its buttons are clicked
// through Input's mouse, and the open-file dialog (the console) reads the chosen path from Console.In.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using EvteRex;
using TorsaNor;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DemoUiTests : EngineRun
    {
        const int Import = 0, Save = 1, Load = 2, Undo = 3, HideCeilings = 4, ShowCeilings = 5, ReferenceLines = 6;
        readonly TextReader m_in = Console.In;
        readonly string m_cwd = Directory.GetCurrentDirectory();
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "demo_ui_" + Guid.NewGuid().ToString("N"));
        readonly demo_ui m_ui;

        public DemoUiTests()
        {
            // the Player's "demo_ui" scene, as -scene demo_ui starts it
            Player.Placeholders.Register();
            UnityEngine.SceneManagement.SceneManager.s_sceneBuilder = Player.Scenes.Build;
            UnityEngine.SceneManagement.SceneManager.DoLoad("demo_ui");
            // after the first test the helper the start hook made is gone with that test's scene: made again as the hook does
            if (!RunStartHooks()) GarlaRia.ReferenceLineHelper._init();
            m_ui = UnityEngine.Object.FindObjectOfType<demo_ui>();
            Directory.CreateDirectory(m_dir);
            Directory.SetCurrentDirectory(m_dir);
        }
        public override void Dispose()
        {
            base.Dispose();
            Console.SetIn(m_in);
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        /// <summary>Presses and releases the left button over the index-th GUILayout button.</summary>
        static void Click(int button)
        {
            Vector2 c = GUILayout.ButtonRect(button).center;
            Input.mousePosition = new Vector3(c.x, Screen.height - c.y, 0);
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, false);
            Frames(1);
        }
        /// <summary>Clicks a button that opens a file chosen in the dialog, and runs frames until the house is built.</summary>
        static SampleHouseDocumentBehaviour ClickAndBuild(int button, string path)
        {
            Console.SetIn(new StringReader(path + "\n"));
            Click(button);
            SampleHouseDocumentBehaviour house = null;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < 2000 || clock.Elapsed.TotalSeconds < 30; i++)
            {
                Frames(1);
                house = UnityEngine.Object.FindObjectOfType<SampleHouseDocumentBehaviour>();
                if (house != null && BuildTests.Finished(house) && house.GetComponentsInChildren<ElementBehaviour>().Length > 0) break;
                Thread.Sleep(1);
            }
            Assert.Single(UnityEngine.Object.FindObjectsOfType<SampleHouseDocumentBehaviour>());
            return house;
        }

        [Fact]
        public void ImportSaveAndLoadBack()
        {
            SampleHouseDocumentBehaviour house = ClickAndBuild(Import, House.PlanPath);
            SampleHouseDocument doc = house.SampleHouseDocument;
            Assert.Equal(4, doc.listSingleWall.Count);
            Assert.Equal(4, house.transform.Find("wallRoot").childCount);
            Assert.Equal(doc.GetAllElements().Length, house.GetComponentsInChildren<ElementBehaviour>().Length);

            Click(Save);
            string saved = Path.Combine(m_dir, "jsonfile.json");
            Assert.True(File.Exists(saved));

            SampleHouseDocumentBehaviour loaded = ClickAndBuild(Load, saved);
            Assert.NotSame(house, loaded);
            Assert.Equal(saved, loaded.SampleHouseDocument.FilePath);
            Assert.Equal(doc.GetAllElements().Length, loaded.SampleHouseDocument.GetAllElements().Length);
            Assert.Equal(doc.listSingleWall[2].Left, loaded.SampleHouseDocument.listSingleWall[2].Left);
            Assert.Equal(4, loaded.transform.Find("wallRoot").childCount);
            Assert.Equal(0, Errors);
        }

        [Fact]
        public void UndoAndCeilings()
        {
            SampleHouseDocumentBehaviour house = ClickAndBuild(Import, House.PlanPath);
            var wall = house.SampleHouseDocument.listSingleWall[1];
            wall.Thickness = 0.3;
            Click(Undo);
            Assert.Equal(0.2, wall.Thickness, 6);

            GameObject ceiling = ElementBehaviour.FindElementBehaviour(house.SampleHouseDocument.listCeiling[0]).gameObject;
            Click(HideCeilings);
            Assert.False(ceiling.activeSelf);
            Click(ShowCeilings);
            Assert.True(ceiling.activeSelf);
            Assert.Equal(0, Errors);
        }

        [Fact]
        public void ReferenceLinesMeasureTheSelectedObjectToTheWalls()
        {
            ClickAndBuild(Import, House.PlanPath);
            // a 0.6 x 0.8 x 0.4 box standing at (0.9, 0, 2.3): 0.5 from wall 3's inner face (x = 0.1), 0.4 from wall
            // 2's (z = 2.9); the other walls are beyond the 0.8 reach
            var box = new GameObject("furniture");
            box.transform.position = new Vector3(0.9f, 0, 2.3f);
            var mesh = new Mesh();
            mesh.vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) == 0 ? -0.3f : 0.3f, (i & 2) == 0 ? 0 : 0.8f, (i & 4) == 0 ? -0.2f : 0.2f)).ToArray();
            box.AddComponent<MeshFilter>().sharedMesh = mesh;
            box.AddComponent<MeshRenderer>();
            m_ui.selectedGameObject = box;

            Click(ReferenceLines);
            Frames(1);
            Assert.Equal(new[] { "0.40m", "0.50m" }, GUI.s_labels.Select(l => l.text).OrderBy(t => t));

            // the helper measures again when the object moves
            box.transform.position += new Vector3(0.1f, 0, 0);
            Frames(2);
            Assert.Equal(new[] { "0.40m", "0.60m" }, GUI.s_labels.Select(l => l.text).OrderBy(t => t));
            Assert.Equal(0, Errors);
        }
    }
}
