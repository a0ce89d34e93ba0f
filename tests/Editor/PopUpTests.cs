// Job: the wall and room pop-ups: a click on a wall opens its pop-up, where it is made a low wall and its height
// typed and its curve button shows the handle that bends it (the bend kept through flips and a turn); a click on the
// room's label opens the room's, where it is given a name of its own; a click on a door or a window opens its pop-up
// with its width and types, on an opening with its height. (Mended: a low wall kept 2.8 m whatever was typed; a 2.2 m
// opening showed 1 in its height; an opening's pop-up wrote the previous opening's width, clamped to the new range,
// to the next one; a flip or turn left a curved wall's control point behind.)
using System.Linq;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PopUpTests : EngineRun
    {
        public PopUpTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void LowWallTakesTheTypedHeightAndRoomItsName()
        {
            EditorScene.DrawRoom(new Vector2(-4, -2.5f), new Vector2(-1, -0.5f));
            EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(-3, -0.5f));   // a door onto the top wall
            EditorScene.Drag(EditorScene.ScreenOf("WindowIconButton"), new Vector2(-1, -1.5f));       // a window onto the right wall
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);       // the toolbar's select button
            EditorScene.Click(new Vector2(-2, -2.5f));              // on the bottom wall
            Frames(1);
            GalbevelDraw2DWall wall = GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Single(w => w.m_pStartPoint.GetPostion().y == -2.5f && w.m_pEndPoint.GetPostion().y == -2.5f);
            PaintWallInfoEditor popUp = Object.FindObjectOfType<PaintWallInfoEditor>();
            Toggle low = popUp.GetComponentsInChildren<Toggle>().Single(t => t.name == "m_pLowWallToggle");
            Tests.UI.Ui.Press(low);                                 // the "low wall" choice
            Assert.Equal(DataWall.wallType.parapet, wall.GetWallType());

            InputField height = popUp.GetComponentsInChildren<SliderInputBind>().Single(b => b.name == "m_heightBind").m_pInputField;
            Tests.UI.Ui.Press(height);
            height.text = "1.1";
            height.DeactivateInputField();                          // typing ends
            Assert.Equal(1.1f, wall.GetHight(), 3);
            DataBlue blue = GalbevelDraw2DManage.GetBlueData();
            Assert.Equal(1.1f, blue.m_szWall.Single(w => w.m_vWallType == DataWall.wallType.parapet).m_fHeight, 3);
            MiaoDraw2DRoom room = GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0];
            EditorScene.Click(new Vector2(-2.5f, -1.5f));           // on the room's label, at its middle
            Frames(1);
            DropdownSetting names = Object.FindObjectOfType<RoomInfoEditor>().GetComponentInChildren<DropdownSetting>();
            Tests.UI.Ui.Press(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_customPanel"));
            Tests.UI.Ui.Press(names.m_rInputFiled);
            names.m_rInputFiled.text = "书房";
            Tests.UI.Ui.Press(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_affirmCus"));
            Assert.Equal("书房", room.GetRoomName());
            Assert.Equal("书房", GalbevelDraw2DManage.GetBlueData().m_szRoom[0].m_sName);

            EditorScene.Click(new Vector2(-3.2f, -0.5f));           // on the door
            Frames(1);
            PaintDoorEditor doorPopUp = Object.FindObjectOfType<PaintDoorEditor>();
            Assert.Equal("0.80", doorPopUp.GetComponentInChildren<InputField>().text);
            Dropdown doorTypes = doorPopUp.GetComponentInChildren<Dropdown>();
            Assert.Equal("单开门", doorTypes.captionText.text);
            Tests.UI.Ui.Press(doorTypes);
            doorTypes.value = 1;                                    // the double door chosen
            Assert.Equal(DataDoor.DoorType.tworotatte, Object.FindObjectOfType<GalbevelDraw2DDoor>().GetDoorType());

            EditorScene.Click(new Vector2(-1, -1.5f));              // on the window
            Frames(1);
            PaintWindowEditor windowPopUp = Object.FindObjectOfType<PaintWindowEditor>();
            Assert.Equal(Object.FindObjectOfType<GalbevelDraw2DWindow>().GetWidth().ToString(), windowPopUp.GetComponentInChildren<InputField>().text);
            Assert.Equal("普通窗", windowPopUp.GetComponentInChildren<Dropdown>().captionText.text);

            // the curve button: the wall's control point shows as a handle; dragged, it bends the wall
            EditorScene.Click(new Vector2(-2, -2.5f));              // on the bottom wall again
            Frames(1);
            popUp = Object.FindObjectOfType<PaintWallInfoEditor>();
            Tests.UI.Ui.Press(popUp.GetComponentsInChildren<Button>().Single(b => b.name == "m_pCurveBtn"));
            var handle = Object.FindObjectOfType<MiaoDrawTool2DWallBezierPoint>();
            Assert.True((wall.GetBezier1Point()[1] - (Vector2)handle.transform.position).magnitude < 1e-3f);
            EditorScene.Drag(EditorScene.ScreenOf((Vector2)handle.transform.position), new Vector2(-2.5f, -3f));
            Assert.True((wall.GetBezier1Point()[1] - new Vector2(-2.5f, -3f)).magnitude < 1e-3f, "control point " + wall.GetBezier1Point()[1]);
            // the plan flipped, turned and flipped again: the bend goes with its wall
            System.Func<Vector2> bend = () => GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Single(w => w.GetWallShape() == DataWall.wallShape.bezier1).GetBezier1Point()[1];
            EditorScene.Press("ReversalLeftRightButton");
            Assert.True((bend() - new Vector2(2.5f, -3f)).magnitude < 1e-3f, "control point " + bend());
            EditorScene.Press("ReversalRightAngleButton");
            EditorScene.Press("ReversalUpDownButton");
            Assert.True((bend() - new Vector2(-3f, 2.5f)).magnitude < 1e-3f, "control point " + bend());
        }

        [Fact]
        public void ALongWallKeepsItsLengthWhenItsPopUpOpens()
        {
            GalbevelDraw2DCameraManage.instance.SetSize(6);         // the view zoomed out: plan point p is at the screen point of p / 2
            EditorScene.Press("PaintWallIconButton");              // the toolbar's wall button
            foreach (var (from, to) in new[] { (new Vector2(-3, -0.5f), new Vector2(3, -0.5f)), (new Vector2(-1, 0.5f), new Vector2(0, 0.5f)) })
            {                                                       // a 12 m wall and a 2 m wall, each ended by a right click
                EditorScene.Click(from);
                Input.mousePosition = EditorScene.ScreenOf(to);
                Frames(2);
                EditorScene.Click(to);
                EditorScene.Click(to + new Vector2(0, 0.5f), 1);
            }
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            EditorScene.Click(new Vector2(-0.5f, 0.5f));            // on the short wall, then on the long one
            Frames(1);
            EditorScene.Click(new Vector2(-2, -0.5f));
            Frames(1);
            Assert.NotNull(Object.FindObjectOfType<PaintWallInfoEditor>());   // the long wall's pop-up open
            GalbevelDraw2DWall wall = GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Single(w => w.m_pStartPoint.GetPostion().y == -1);
            Assert.Equal(12f, wall.GetLength(), 3);
            Assert.Equal(new Vector2(-6, -1), wall.m_pStartPoint.GetPostion());
        }

        [Fact]
        public void EachDoorAndWindowTakesTheTypeChosenInItsPopUp()
        {
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(3, 1.5f));
            foreach (float x in new[] { -2f, 2f })                  // two doors onto the bottom wall, two windows onto the top one
            {
                EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(x, -1));
                EditorScene.Drag(EditorScene.ScreenOf("WindowIconButton"), new Vector2(x, 1.5f));
            }
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            foreach (float x in new[] { -2f, 2f })                  // on each door, the double door chosen
            {
                EditorScene.Click(new Vector2(x - 0.2f, -1));
                Frames(1);
                Dropdown types = Object.FindObjectOfType<PaintDoorEditor>().GetComponentInChildren<Dropdown>();
                Tests.UI.Ui.Press(types);
                types.value = 1;
            }
            foreach (float x in new[] { -2f, 2f })                  // on each window, the bay window chosen
            {
                EditorScene.Click(new Vector2(x, 1.5f));
                Frames(1);
                Dropdown types = Object.FindObjectOfType<PaintWindowEditor>().GetComponentInChildren<Dropdown>();
                Tests.UI.Ui.Press(types);
                types.value = 1;
            }
            Assert.Equal(new[] { DataDoor.DoorType.tworotatte, DataDoor.DoorType.tworotatte }, Object.FindObjectsOfType<GalbevelDraw2DDoor>().Select(d => d.GetDoorType()));
            Assert.Equal(new[] { DataWindow.WindowType.waveWindow, DataWindow.WindowType.waveWindow }, Object.FindObjectsOfType<GalbevelDraw2DWindow>().Select(w => w.GetData().windowType));
        }

        [Fact]
        public void OpeningPopUpShowsItsHeight()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("DoorOpeningIconButton"), new Vector2(-1, -1.5f));   // a 2.2 m opening
            EditorScene.Click(new Vector2(-1, -1.5f));              // on the opening
            Frames(1);
            SliderInputBind height = Object.FindObjectOfType<DoorWayInfoEditor>().GetComponentsInChildren<SliderInputBind>().Single(b => b.name == "m_pHeightSliderInputBind");
            Assert.Equal(2.2f, height.m_pSlider.value, 3);
            Assert.Equal("2.2", height.m_pInputField.text);
        }

        [Fact]
        public void OpeningPopUpLeavesTheWidthOfTheNextOpeningAsItIs()
        {
            EditorScene.DrawRoom(new Vector2(-4, -1), new Vector2(4, 1));   // an 8 m bottom wall, a 2 m right wall
            EditorScene.Drag(EditorScene.ScreenOf("DoorOpeningIconButton"), new Vector2(-1, -1));
            EditorScene.Drag(EditorScene.ScreenOf("DoorOpeningIconButton"), new Vector2(4, 0.2f));
            GalbevelDraw2DDoor right = Object.FindObjectsOfType<GalbevelDraw2DDoor>().Single(d => d.GetPostion().x == 4);
            Assert.Equal(new Vector2(4, 0.2f), right.GetPostion());
            EditorScene.Click(new Vector2(-1, -1));                 // on the bottom wall's opening: made 3 m wide
            Frames(1);
            InputField width = Object.FindObjectOfType<DoorWayInfoEditor>().GetComponentsInChildren<SliderInputBind>().Single(b => b.name == "m_pWidthSliderInputBind").m_pInputField;
            Tests.UI.Ui.Press(width);
            width.text = "3";
            width.DeactivateInputField();
            Assert.Equal(3f, Object.FindObjectsOfType<GalbevelDraw2DDoor>().Single(d => d != right).GetWidth(), 3);
            EditorScene.Click(new Vector2(4, 0.2f));                // on the right wall's opening
            Frames(1);
            Assert.Equal(1.5f, right.GetWidth(), 3);
            Assert.Equal(new Vector2(4, 0.2f), right.GetPostion());
            Assert.Equal("1.5", width.text);
        }
    }
}
