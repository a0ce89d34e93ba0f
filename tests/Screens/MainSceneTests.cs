// The start: the Player's first scene ("empty") from its table and placeholders (its design-mode sidebar hidden), and a design loaded into it, whose
// own load reloads "empty": the design and model managers outlive the reload, so the house root stands in the
// design's root, the managers' load goes on, and the scene comes up in design mode with its sidebar. A refused
// single-product order closes the scene's cart page and hands the order to the mall's site.
using System.Threading;
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviVex;
using MelviVex._jsonData;
using TorsaNor.UI.sidebar;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class MainSceneTests : RestRun
    {
        [Fact]
        public void TheFirstSceneComesUpAndADesignsReloadKeepsItsManagers()
        {
            try
            {
                AutoInterface.token = null;
                Assert.True(AutoInterface.Login("13000000001", "house-one"));
                StartMain();
                Frames(2);
                Assert.NotNull(Camera.main);
                Assert.NotNull(EventSystem.current);
                Assert.NotNull(VRRoomMainUI2.instance.mOperaiontPanel.GetComponentInChildren<mui_leftsidebar>(true));
                Assert.False(VRRoomMainUI2.instance.mOperaiontPanel.activeSelf);   // the sidebar is the design mode's
                Assert.NotNull(Object.FindObjectOfType<MiaoHoseManager>());
                Assert.NotNull(APIConnection.instance.m_CartUI);
                HouseDesignManager design = HouseDesignManager.instance;
                ModelManager models = ModelManager.instance;

                var plan = new JsonHouseType { id = "11", name = "plan", house_2Djson = House.PlanJson };
                PaintHouseDataLoader.m_pJsonHouseType = plan;
                design.LoadScene(HouseDesignContent.GetHouseDesignContent(plan), 1);
                Frames(3);   // the load reloads "empty"
                Assert.Equal("empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Same(design, HouseDesignManager.instance);
                Assert.Same(models, ModelManager.instance);
                Assert.NotNull(GameObject.Find("House Root"));
                Assert.Equal(InterfaceMode.DesignMode, VRRoomMainUI2.instance.MInterfaceMode);
                Assert.NotNull(Object.FindObjectOfType<mui_leftsidebar>());
            }
            finally
            {
                PaintHouseDataLoader.m_pJsonHouseType = null;
                Create3DHouse.blueJson = null;
                Debug.logger.logEnabled = true;
                AutoInterface.Logout();
                AutoInterface.token = null;
            }
        }

        [Fact]
        public void ARefusedSingleProductOrderClosesTheCartForTheMallsSite()
        {
            StartMain();
            APIConnection.instance.ReLogin("13000000001", "house-one");
            for (int i = 0; i < 3000 && LoginUI.userData == null; i++) { Frames(1); Thread.Sleep(1); }
            GameObject cart = APIConnection.instance.m_CartUI;
            Assert.True(cart.activeSelf);

            APIConnection.instance.BuySingleProduct("501");   // the stand-in's mall hands unpaid orders to its site (1003)
            for (int i = 0; i < 3000 && cart.activeSelf; i++) { Frames(1); Thread.Sleep(1); }
            Assert.False(cart.activeSelf);
            LoginUI.userData = null;
        }
    }
}
