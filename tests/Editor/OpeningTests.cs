// Job: doors and windows dragged from the toolbar onto a drawn wall and a pillar put down in the room (a click on it
// opens its pop-up and the frame that turns it), kept through save, load, flip and undo. (Mended: a new door was
// 0.8 mm wide and a reloaded window 1000 times its width; a dragged pillar went under the door and window plane.)
using System.Linq;
using PelteVio.DrawBlue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class OpeningTests : EngineRun
    {
        public OpeningTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); HistoryManager.Instance.ClearAll(); }

        static float Width(System.Func<DataBlue, System.Collections.Generic.IEnumerable<float>> of)
        {
            return of(GalbevelDraw2DManage.GetBlueData()).Single();
        }
        static float DoorWidth() { return Width(b => b.m_szWall.Where(w => w.m_szDataDoor != null).SelectMany(w => w.m_szDataDoor).Select(d => d.GetWidth())); }
        static float WindowWidth() { return Width(b => b.m_szWall.Where(w => w.m_szDataWindow != null).SelectMany(w => w.m_szDataWindow).Select(d => d.GetWidth())); }

        // a pillar put down at (0.5, 0.5) in a 4 x 3 room, the editor mode back
        void PillarPutDownInARoom()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("RectangularColumnIconButton"), new Vector2(0.5f, 0.5f));
            EditorScene.Click(new Vector2(0.5f, 0.5f));
            Frames(10);
        }

        [Fact]
        public void DoorWindowAndPillarFromTheToolbarKeepTheirSizes()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(-1, -1.5f));
            GalbevelDraw2DDoor door = Assert.Single(Object.FindObjectsOfType<GalbevelDraw2DDoor>());
            Assert.Equal(0.8f, door.GetWidth(), 3);
            Assert.Equal(0.8f, DoorWidth(), 3);
            EditorScene.Drag(EditorScene.ScreenOf("WindowIconButton"), new Vector2(1, 1.5f));
            float window = WindowWidth();
            Assert.True(window > 0.5f && window < 3f, "window width " + window);

            // a pillar follows the mouse from its button and is put down with a click
            EditorScene.Drag(EditorScene.ScreenOf("RectangularColumnIconButton"), new Vector2(0.5f, 0.5f));
            EditorScene.Click(new Vector2(0.5f, 0.5f));
            Assert.Equal(new Vector2(0.5f, 0.5f), Assert.Single(GalbevelDraw2DManage.s_szGalbevelDrawStructural).GetPostion());
            // once put down (the editor mode comes back 0.1 s later), a click on the pillar opens its pop-up and its frame
            Frames(10);
            EditorScene.Click(new Vector2(0.5f, 0.5f));
            Assert.NotNull(Object.FindObjectOfType<PaintRectangluarColumnEditor>());
            Assert.Equal(new Vector3(0.5f, 0.5f, 0), GalbevelDrawToolRotate.s_instance.transform.Find("m_pRotatePlane").position);

            string json = GalbevelDraw2DManage.GetBlueDataJson();
            GalbevelDraw2DManage.ClearAll();
            GalbevelDraw2DManage.CreateBlue(json);
            Assert.Equal(0.8f, DoorWidth(), 3);
            Assert.Equal(window, WindowWidth(), 3);
            Assert.Single(GalbevelDraw2DManage.GetBlueData().m_szStructural);
            GalbevelDraw2DManage.ReversalLeftRight();
            GalbevelDraw2DManage.UndoBlue();
            Assert.Equal(0.8f, DoorWidth(), 3);
            Assert.Equal(window, WindowWidth(), 3);
        }

        [Fact]
        public void TurnedPillarIsTurnedBackTheOtherWayByAFlip()
        {
            PillarPutDownInARoom();
            EditorScene.Click(new Vector2(0.5f, 0.5f));
            PaintRectangluarColumnEditor popUp = Object.FindObjectOfType<PaintRectangluarColumnEditor>();
            for (int i = 0; i < 6; i++)
                UI.Ui.Press(popUp.GetComponentsInChildren<UnityEngine.UI.Button>().Single(b => b.name == "m_pRotateBtn"));   // 5 degrees a press
            Assert.Equal(30f, Assert.Single(GalbevelDraw2DManage.GetBlueData().m_szStructural).m_fRotate, 3);

            EditorScene.Press("ReversalLeftRightButton");
            DataStructural flipped = Assert.Single(GalbevelDraw2DManage.GetBlueData().m_szStructural);
            Assert.Equal(new Vector2(-0.5f, 0.5f), flipped.GetPostion());
            Assert.Equal(-30f, flipped.m_fRotate, 3);
            EditorScene.Press("ReversalUpDownButton");
            Assert.Equal(30f, Assert.Single(GalbevelDraw2DManage.GetBlueData().m_szStructural).m_fRotate, 3);
        }

        [Fact]
        public void DraggedPillarStaysOnTheStructuralPlane()
        {
            PillarPutDownInARoom();
            EditorScene.Drag(EditorScene.ScreenOf(new Vector2(0.5f, 0.5f)), new Vector2(-0.5f, 0.5f));   // the pillar dragged in the room
            GalbevelDraw2DStructural pillar = Assert.Single(GalbevelDraw2DManage.s_szGalbevelDrawStructural);
            Assert.Equal(new Vector2(-0.5f, 0.5f), pillar.GetPostion());
            Assert.Same(GalbevelDraw2DStructuralPlane.instance.transform, pillar.transform.parent);
        }

        [Fact]
        public void OpeningDroppedOverADoorIsNotPlaced()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(-1, -1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("DoorOpeningIconButton"), new Vector2(-1, -1.5f));   // 1.5 m wide, over the door
            Assert.Single(Object.FindObjectsOfType<GalbevelDraw2DDoor>());
            Assert.Equal(0.8f, DoorWidth(), 3);
        }
    }
}
