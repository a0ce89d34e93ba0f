// Jobs 2, 3, 5 and 18: the plan editor's toolbar parts of the root folder, in the editor's scene as the Player holds it: the
// redo button (NextHistoryButton), the clear-canvas button with its confirmation (CleanCanvasButton), the length
// unit menu (UnitDropDownUI); and the panels over the editor that hold its wheel zoom (CtrlPaintUIKeyOperation) or
// its pan (PaintHouseScrollerController) while they show (nothing in the tree shows them: the test does).
using MaterialUI;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EditorToolbarTests : EngineRun
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test starts from a freshly built
        /// editor scene with no drawing and no undo history.
        /// </summary>
        public EditorToolbarTests()
        {
            Player.Placeholders.Register();
            EditorScene.Build();
            GalbevelDraw2DManage.ClearAll();
            HistoryManager.Instance.ClearAll();
        }
        /// <summary>
        /// The length unit is static, and the unit-menu test leaves it changed, so it is set back
        /// to metres before the base teardown.
        /// </summary>
        public override void Dispose()
        {
            GalbevelDraw2DManage.s_lengthUnit = GalbevelDraw2DManage.LengthUnit.Meter;
            base.Dispose();
        }

        /// <summary>A button of the editor's toolbar, as the Player's scene holds it.</summary>
        static Button ToolbarButton<T>() where T : Component { return Object.FindObjectOfType<T>().GetComponent<Button>(); }
        /// <summary>
        /// Looked up afresh on each call, so every click works on the box that is showing at that
        /// moment.
        /// </summary>
        static GalbeZo.UIView.MessageBoxView Box() { return Object.FindObjectOfType<GalbeZo.UIView.MessageBoxView>(); }

        [Fact]
        public void RedoButtonTurnsOnAfterAnUndoAndRedoes()
        {
            Button redo = ToolbarButton<NextHistoryButton>();
            // Two rooms with four walls each make eight walls; an undo removes the second room,
            // and the redo below brings the count back to 8.
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            EditorScene.DrawRoom(new Vector2(1, -1), new Vector2(4, 1));
            // The buttons are switched on and off through Button.enabled, so that is what these
            // checks read, not interactable.
            Assert.False(redo.enabled);                 // nothing undone
            GalbevelDraw2DManage.UndoBlue();
            Assert.True(redo.enabled);
            // Reuses the click helper from SearchSampleRoomsTests.
            SearchSampleRoomsTests.Click(redo);
            Assert.Equal(8, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.False(redo.enabled);                 // nothing left to redo
        }

        [Fact]
        public void ClearCanvasAsksFirstAndClearsAsOneUndoStep()
        {
            Button clear = ToolbarButton<CleanCanvasButton>();
            // With nothing drawn the clear button is off; one room is enough to switch it on.
            Assert.False(clear.enabled);
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            Assert.True(clear.enabled);

            SearchSampleRoomsTests.Click(clear);
            Assert.Equal("清空画布会删除全部组件，确认清空吗？", Box().txtMessage.text);
            // Cancelling leaves the room's four walls in place.
            SearchSampleRoomsTests.Click(Box().btnCancel);
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);

            SearchSampleRoomsTests.Click(clear);
            SearchSampleRoomsTests.Click(Box().btnOK);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.False(clear.enabled);
            // A single undo brings back all four walls, so the whole clear is one history step.
            GalbevelDraw2DManage.UndoBlue();            // the room comes back in one step
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
        }

        [Fact]
        public void UnitMenuChoosesMetresOrMillimetres()
        {
            Transform menu = Object.FindObjectOfType<UnitDropDownUI>().transform;
            // The menu relies on child objects named "Open", "Label", "SelectPanel",
            // "SelectPanel/Meter" and "SelectPanel/MiliMeter"; Find returns null for a missing one
            // and GetComponent then throws.
            Button open = menu.Find("Open").GetComponent<Button>(), metre = menu.Find("SelectPanel/Meter").GetComponent<Button>(), mm = menu.Find("SelectPanel/MiliMeter").GetComponent<Button>();
            GameObject panel = menu.Find("SelectPanel").gameObject;
            Text label = menu.Find("Label").GetComponent<Text>();
            EditorScene.DrawRoom(new Vector2(0, 0), new Vector2(4, 3));
            Frames(1);
            Assert.False(panel.activeSelf);

            SearchSampleRoomsTests.Click(open);
            Assert.True(panel.activeSelf);
            SearchSampleRoomsTests.Click(mm);
            Assert.False(panel.activeSelf);
            // The label text and the static unit are compared together as one tuple.
            Assert.Equal(("单位：mm", GalbevelDraw2DManage.LengthUnit.MiliMeter), (label.text, GalbevelDraw2DManage.s_lengthUnit));
            SearchSampleRoomsTests.Click(open);
            SearchSampleRoomsTests.Click(metre);
            Assert.Equal(("单位：m", GalbevelDraw2DManage.LengthUnit.Meter), (label.text, GalbevelDraw2DManage.s_lengthUnit));
        }
    
        /// <summary>
        /// Sets the camera size to 3, puts the mouse over the world origin and scrolls by 0.1 for a
        /// single frame; the axis goes back to 0 so later frames do not keep zooming. An unblocked
        /// wheel takes the size from 3 to 2.8.
        /// </summary>
        static void Wheel()
        {
            GalbevelDraw2DCameraManage.instance.SetSize(3);
            Input.mousePosition = EditorScene.ScreenOf(Vector2.zero);
            Input.SetAxis("Mouse ScrollWheel", 0.1f);
            Frames(1);
            Input.SetAxis("Mouse ScrollWheel", 0);
        }
        /// <summary>
        /// Sets the camera to the origin at size 3, presses at world x 1, moves in four steps of
        /// 0.25 to x 2, one frame per step, then releases. An unblocked drag of +1 moves the camera
        /// to x -1.
        /// </summary>
        static void Drag()
        {
            GalbevelDraw2DCameraManage.instance.SetSize(3);
            GalbevelDraw2DCameraManage.instance.SetPostion(Vector2.zero);
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1, 0));
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, true); Frames(1);
            for (int i = 1; i <= 4; i++) { Input.mousePosition = EditorScene.ScreenOf(new Vector2(1 + i * 0.25f, 0)); Frames(1); }
            Input.SetKey(KeyCode.Mouse0, false); Frames(1);
        }

        [Fact]
        public void PanelsOverTheEditorHoldItsWheelAndPanWhileShown()
        {
            // The wheel and pan checks run in editor mode.
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            // Nothing in the scene shows this panel, so the test switches it on by hand under
            // "Toolbar".
            GameObject keys = GameObject.Find("Toolbar").transform.Find("mui_paint_talor").gameObject;
            keys.SetActive(true);
            Wheel();
            // While the panel shows, the wheel leaves the size at 3; once it is hidden, the same
            // wheel gives 2.8.
            Assert.Equal(3f, GalbevelDraw2DCameraManage.instance.GetSize(), 3);
            keys.SetActive(false);
            Wheel();
            Assert.Equal(2.8f, GalbevelDraw2DCameraManage.instance.GetSize(), 3);

            GameObject scroller = GameObject.Find("Toolbar").transform.Find("ScrollList").gameObject;
            scroller.SetActive(true);
            Drag();
            // While the scroll list shows, the drag leaves the camera at x 0; once it is hidden,
            // the same drag moves it to -1.
            Assert.Equal(0f, GalbevelDraw2DCameraManage.instance.GetPostion().x, 3);
            scroller.SetActive(false);
            Drag();
            Assert.Equal(-1f, GalbevelDraw2DCameraManage.instance.GetPostion().x, 3);
        }
    }
}
