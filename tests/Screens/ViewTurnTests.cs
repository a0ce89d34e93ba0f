// The 3D view's turn (the EasyTouch object's stand-in, stubs/Plugins/EasyTouch): a design opened from a plan in the
// Player's first scene stands the viewer at its start pose, looking level from 1.66 m, where no floor near the
// viewer is in view; a drag with the right mouse button, through Input, turns the main camera down onto the floor
// at its feet, and a right click without a drag leaves it as it was.
using System.Threading;
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviVex;
using MelviVex._jsonData;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ViewTurnTests : RestRun
    {
        public override void Dispose()
        {
            Input.mousePosition = Vector3.zero;
            Input.SetKey(KeyCode.Mouse1, false);
            PaintHouseDataLoader.m_pJsonHouseType = null;
            Create3DHouse.blueJson = null;
            Debug.logger.logEnabled = true;
            AutoInterface.Logout();
            AutoInterface.token = null;
            base.Dispose();
        }

        /// <summary>Where the ray through the screen's centre meets the floor plane, as a distance along the floor
        /// from the viewer (infinity when it does not).</summary>
        static float FloorSeenAt(Camera cam)
        {
            Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
            if (!new Plane(Vector3.up, Vector3.zero).Raycast(ray, out float d)) return float.PositiveInfinity;
            Vector3 p = ray.GetPoint(d) - cam.transform.position;
            return new Vector2(p.x, p.z).magnitude;
        }

        [Fact]
        public void ARightDragTurnsTheViewDownOntoTheFloorARightClickDoesNot()
        {
            AutoInterface.token = null;
            Assert.True(AutoInterface.Login("13000000001", "house-one"));
            StartMain();
            Frames(2);
            var plan = new JsonHouseType { id = "11", name = "plan", house_2Djson = House.PlanJson };
            PaintHouseDataLoader.m_pJsonHouseType = plan;
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(plan), 1);
            GameObject viewer = null;
            for (int i = 0; i < 3000 && (viewer == null || viewer.transform.position.y != 1.66f); i++)
            {
                Frames(1); Thread.Sleep(1);
                viewer = HouseDesignManager.instance.firstPersonPrefab;
            }
            Camera cam = HouseDesignManager.instance.mainCameraObject.GetComponent<Camera>();
            Assert.Equal(1.66f, cam.transform.position.y, 3);
            Assert.Equal(float.PositiveInfinity, FloorSeenAt(cam));   // looking level

            var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Input.mousePosition = centre;
            Frames(1);
            Tests.UI.Ui.Tap(KeyCode.Mouse1);
            Assert.Equal(float.PositiveInfinity, FloorSeenAt(cam));

            Input.SetKey(KeyCode.Mouse1, true);
            Frames(1);
            for (int i = 1; i <= 10; i++) { Input.mousePosition = centre - new Vector3(0, 25 * i, 0); Frames(1); }
            Input.SetKey(KeyCode.Mouse1, false);
            Frames(1);
            Assert.InRange(FloorSeenAt(cam), 0.5f, 2f);   // 250 px down: the floor about 1.4 m ahead
            Assert.Equal(0, cam.transform.eulerAngles.y, 3);
        }
    }
}
