// Job: the wall and room pop-ups: a click on a wall opens its pop-up, where it is made a low wall and its height
// typed; a click on the room's label opens the room's, where it is given a name of its own; a click on a door opens
// the door's. (Mended: a low wall kept 2.8 m whatever was typed.)
using System.Linq;
using PelteVio.DrawBlue;
using PelteVio.UI.DrawBlue.UI;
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
            EditorScene.ToolbarButton<UIGalbevelDraw2DStateButton>(new Vector2(20, 20), "SingleDoorIconButton");
            EditorScene.Drag(new Vector3(60, 40, 0), new Vector2(-3, -0.5f));   // a door onto the top wall
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);       // the toolbar's select button
            EditorScene.Click(new Vector2(-2, -2.5f));              // on the bottom wall
            Frames(1);
            GalbevelDraw2DWall wall = GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Single(w => w.m_pStartPoint.GetPostion().y == -2.5f && w.m_pEndPoint.GetPostion().y == -2.5f);
            PaintWallInfoEditor popUp = Object.FindObjectOfType<PaintWallInfoEditor>();
            Toggle low = popUp.GetComponentsInChildren<Toggle>().Single(t => t.name == "m_pLowWallToggle");
            low.isOn = true;                                        // the "low wall" choice
            Assert.Equal(DataWall.wallType.parapet, wall.GetWallType());

            InputField height = popUp.GetComponentsInChildren<SliderInputBind>().Single(b => b.name == "m_heightBind").m_pInputField;
            height.text = "1.1";
            height.DeactivateInputField();                          // typing ends
            Assert.Equal(1.1f, wall.GetHight(), 3);
            DataBlue blue = GalbevelDraw2DManage.GetBlueData();
            Assert.Equal(1.1f, blue.m_szWall.Single(w => w.m_vWallType == DataWall.wallType.parapet).m_fHeight, 3);

            MiaoDraw2DRoom room = GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0];
            EditorScene.Click(new Vector2(-2.5f, -1.5f));           // on the room's label, at its middle
            Frames(1);
            DropdownSetting names = Object.FindObjectOfType<RoomInfoEditor>().GetComponentInChildren<DropdownSetting>();
            Tests.UI.Ui.Click(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_customPanel"));
            names.m_rInputFiled.text = "书房";
            Tests.UI.Ui.Click(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_affirmCus"));
            Assert.Equal("书房", room.GetRoomName());
            Assert.Equal("书房", GalbevelDraw2DManage.GetBlueData().m_szRoom[0].m_sName);

            EditorScene.Click(new Vector2(-3.2f, -0.5f));           // on the door
            Frames(1);
            Assert.NotNull(Object.FindObjectOfType<PaintDoorEditor>());
        }
    }
}
