// Job (b): undo and redo of the plan through HistoryManager (a snapshot saved after each drawing) and the
// editor's UndoBlue / RecoverBlue, which rebuild the plan from the snapshot.
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HistoryTests : EngineRun
    {
        public HistoryTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); HistoryManager.Instance.ClearAll(); }

        [Fact]
        public void UndoRemovesLastRoomAndRedoBringsItBack()
        {
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            EditorScene.DrawRoom(new Vector2(1, -1), new Vector2(4, 1));
            Assert.Equal(8, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);

            GalbevelDraw2DManage.UndoBlue();
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint.Count);
            Assert.All(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint, p => Assert.True(p.GetPostion().x < 0));
            Assert.Equal(ModeSum.editor, GalbevelDraw2DManage.modeSum);

            GalbevelDraw2DManage.RecoverBlue();
            Assert.Equal(8, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Contains(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint, p => p.GetPostion() == new Vector2(4, 1));
        }

        [Fact]
        public void UndoButtonTurnsOnWithHistoryAndUndoesWhenClicked()
        {
            Button undo = Object.FindObjectOfType<PreviousHistoryButton>().GetComponent<Button>();
            Assert.False(undo.enabled);                             // nothing to undo yet
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            EditorScene.DrawRoom(new Vector2(1, -1), new Vector2(4, 1));
            Assert.True(undo.enabled);

            EditorScene.Press("PreviousHistoryButton");
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
        }

        [Fact]
        public void NewDrawingAfterUndoDropsRedo()
        {
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            EditorScene.DrawRoom(new Vector2(1, -1), new Vector2(4, 1));
            GalbevelDraw2DManage.UndoBlue();
            bool? noNext = null;
            System.Action<object> onNoNext = o => noNext = (bool)o;
            PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.NoNextHistory, onNoNext);
            try { EditorScene.DrawRoom(new Vector2(1, 2), new Vector2(2, 3)); }
            finally { PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.NoNextHistory, onNoNext); }

            Assert.True(noNext);                                    // the redo button goes off
            GalbevelDraw2DManage.RecoverBlue();                     // nothing to redo: the plan stays
            Assert.Equal(8, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.DoesNotContain(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint, p => p.GetPostion() == new Vector2(4, 1));
        }

        [Fact]
        public void UndoAfterAFlipGoesBackOneStepAndRedoFlipsAgain()
        {
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(-1, 1));
            EditorScene.DrawRoom(new Vector2(1, -1), new Vector2(4, 1));
            string before = GalbevelDraw2DManage.GetBlueDataJson();
            EditorScene.Press("ReversalLeftRightButton");           // the toolbar's left-right flip
            string flipped = GalbevelDraw2DManage.GetBlueDataJson();
            Assert.NotEqual(before, flipped);

            GalbevelDraw2DManage.UndoBlue();
            Assert.Equal(before, GalbevelDraw2DManage.GetBlueDataJson());
            GalbevelDraw2DManage.RecoverBlue();
            Assert.Equal(flipped, GalbevelDraw2DManage.GetBlueDataJson());
        }
    }
}
