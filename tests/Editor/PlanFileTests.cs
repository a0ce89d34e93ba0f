// Job: a drawn plan saved from the editor's local save panel as JSON and PNG thumbnail, cleared, loaded back by
// name and imported as a 3D house document; the panel's Save, Clear and Load buttons pressed through the pointer.
// (Mended: the load read another folder than the save wrote; the PNG was 0 bytes.)
using System.IO;
using EvteRex;
using EvteRex.Documents.Importer;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.SaveJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlanFileTests : EngineRun
    {
        public PlanFileTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void PlanSavedAsJsonAndPngLoadsBackAndImports()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            UIMiaoToolSaveJson panel = Object.FindObjectOfType<UIMiaoToolSaveJson>();
            string name = "plan-" + System.Environment.ProcessId;
            panel.GetComponentInChildren<InputField>().text = name;   // typed into the name field
            UI.Ui.Press(panel.transform.Find("Save"));
            Frames(3);                                                // the thumbnail is taken over frames
            string path = MiaoDraw2DConfig.pathSaveData + name;
            try
            {
                string saved = File.ReadAllText(path + ".json");
                byte[] png = File.ReadAllBytes(path + ".png");
                Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
                Assert.Equal(400, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(new System.ReadOnlySpan<byte>(png, 16, 4)));   // the IHDR width

                UI.Ui.Press(panel.transform.Find("Clear"));
                Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
                UI.Ui.Press(panel.transform.Find("Load"));
                Assert.Equal("保存成功", panel.GetComponentInChildren<Text>().text);
                Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
                string loaded = GalbevelDraw2DManage.GetBlueDataJson();
                Assert.Equal(saved, loaded);
                Assert.Equal(12f, GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0].GetArea(), 2);

                SampleHouseDocument doc = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonString(loaded);
                Assert.Equal(4, doc.listSingleWall.Count);
                Assert.Single(doc.listFloor);
            }
            finally { File.Delete(path + ".json"); File.Delete(path + ".png"); Input.mousePosition = Vector3.zero; }
        }
    }
}
