// From the start: the Player's first scene ("empty") builds the 3D house when the scene manager hands it a
// plan (GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson) or a saved 3D JSON (GotoLoad3DScene): the scene is
// loaded anew, Create3DHouse receives CreateHouse3D, imports and builds the house with the progress bar shown; a
// plan opened for design (HouseDesignManager.LoadScene) puts the viewer in its largest room and shows the design's
// first-use guide in the reloaded scene.
using System.Linq;
using System.Threading;
using EvteRex;
using PelteVio;
using TorsaNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class Create3DHouseTests : EngineRun
    {
        public Create3DHouseTests()
        {
            StartMain();
            Frames(1);
        }

        static SampleHouseDocumentBehaviour RunUntilBuilt()
        {
            SampleHouseDocumentBehaviour house = null;
            for (int i = 0; i < 3000; i++)
            {
                Frames(1);
                Thread.Sleep(1);
                house = SampleHouseDocumentBehaviour.GetLast();
                Transform walls = house ? house.transform.Find("wallRoot") : null;
                if (walls != null && walls.childCount > 0 && BuildTests.Finished(house)) return house;
            }
            Assert.Fail("house not built");
            return null;
        }

        [Fact]
        public void PlanHandedToTheDesignSceneBecomesTheHouse()
        {
            Assert.True(GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(House.PlanJson));
            // the progress bar shows until the house stands
            for (int i = 0; i < 30 && GameObject.Find("ProgressBar") == null; i++) Frames(1);
            Assert.NotNull(GameObject.Find("ProgressBar"));
            for (int i = 0; i < 3000 && GameObject.Find("ProgressBar") != null; i++) { Frames(1); Thread.Sleep(1); }
            Assert.True(BuildTests.Finished(SampleHouseDocumentBehaviour.GetLast()));
            SampleHouseDocumentBehaviour house = RunUntilBuilt();

            Assert.Equal("empty", SceneManager.GetActiveScene().name);
            Assert.Equal(ElraNix.InterfaceMode.DesignMode, ElraNix.VRRoomMainUI2.instance.MInterfaceMode);
            Assert.NotNull(Create3DHouse.instance.m_pHouseDocument);
            Assert.Same(Create3DHouse.instance.m_pHouseDocument, house.SampleHouseDocument);
            Assert.Equal(4, house.transform.Find("wallRoot").childCount);
            // the progress bar was shown and is gone once the house stands
            Frames(2);
            Assert.False(GalbevelUIManager.Instance.UIDict.ContainsKey("ProgressBar"));
            Assert.Null(GameObject.Find("ProgressBar"));
        }

        [Fact]
        public void APlansDesignOpensWithTheFirstUseGuide()
        {
            // a plan with no furniture opened for design (as a plan's details open it): the house stands, and the
            // design's first-use guide shows on the scene the load reloaded
            var plan = new MelviVex._jsonData.JsonHouseType { id = "11", house_2Djson = House.PlanJson };
            // opened during a frame, as a click on the design button reaches it
            Engine.Schedule(Time.time, () => ElraNix.HouseDesignManager.instance.LoadScene(ElraNix.DataNotConfuser.HouseDesignContent.GetHouseDesignContent(plan), 1));
            RunUntilBuilt();
            // the viewer (TransMove, the main camera at its eyes) stands at the centre of the 4 x 3 room, not in a wall
            Assert.Same(ElraNix.TransMove.instance.transform, Camera.main.transform.parent);
            Vector3 eye = Camera.main.transform.position;
            Assert.Equal((2f, 1.66f, 1.5f), ((float)System.Math.Round(eye.x, 2), (float)System.Math.Round(eye.y, 2), (float)System.Math.Round(eye.z, 2)));
            Assert.NotNull(GalbevelUIManager.Instance.GetGameObjectByName(PathConst.UserGuideUI8));
            Assert.True(GameObject.Find("UICanvas").transform.Find("UserGuideParent_ViewUI/" + PathConst.UserGuideUI8));
        }

        [Fact]
        public void Saved3DJsonHandedToTheDesignSceneBecomesTheHouseAgain()
        {
            string saved = House.Import().SaveToJsonString();
            GalbevelSceneManager.GotoLoad3DScene(saved);
            SampleHouseDocumentBehaviour house = RunUntilBuilt();

            Assert.Null(Create3DHouse.blueJson);
            Assert.Equal(saved, house.SampleHouseDocument.SaveToJsonString());
            Assert.Single(SampleHouseDocumentBehaviour.GetAllSampleHouseDocumentBehaviour(), b => b);
        }

        [Fact]
        public void NoPlanAndNoSaved3DJsonBuildNothing()
        {
            Assert.False(GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(null));
            GalbevelSceneManager.GotoLoad3DScene(null);
            Frames(30);
            Assert.False(SampleHouseDocumentBehaviour.GetLast());

            // the event with neither JSON: logged, nothing built
            Create3DHouse.blueJson = null;
            Create3DHouse.HouseJson3D = null;
            int errors = Errors;
            PelteVio.PelteVio.SendEvent(ConstEventName.CreateHouse3D, 0);
            Frames(30);
            Assert.True(Errors >= errors + 2);
            Assert.False(SampleHouseDocumentBehaviour.GetLast());
        }
    }
}
