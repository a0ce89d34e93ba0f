// The 3D house document saved as JSON and loaded back (Document.SaveToJson*, LoadFromJson*), and the
// last change undone (AutoSaveState, FallbackDocumentState).
using System;
using System.IO;
using System.Linq;
using EvteRex;
using EvteRex.Elements.Hard;
using Newtonsoft.Json.Linq;
using RaltaRel.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Saves the imported house to a JSON file and string and loads it back, comparing the JSON of
    /// both with FilePath removed, element counts, element ownership and wallpaper hole cuts. A
    /// second test turns on AutoSaveState, makes two changes and undoes them in reverse order with
    /// FallbackDocumentState.
    /// </summary>
    public class SaveLoadTests
    {
        /// <summary>The saved JSON less the document's own FilePath.</summary>
        static string Data(Document d)
        {
            JObject o = JObject.Parse(d.SaveToJsonString());
            // Loading from a file sets FilePath to that file, so it is dropped before comparing
            // with a document that was never loaded.
            o.Remove("FilePath");
            return o.ToString();
        }

        [Fact]
        public void SavedHouseLoadsBack()
        {
            SampleHouseDocument doc = House.Import();
            // A GUID in the name keeps parallel or repeated runs from sharing one file.
            string path = Path.Combine(Path.GetTempPath(), "house_" + Guid.NewGuid().ToString("N") + ".json");
            try
            {
                doc.SaveToJsonFile(path);
                SampleHouseDocument back = Document.LoadFromJsonFile<SampleHouseDocument>(path);
                Assert.Equal(path, back.FilePath);
                Assert.Equal(Data(doc), Data(back));
                Assert.Equal(doc.GetAllElements().Length, back.GetAllElements().Length);
                // Every loaded element must point back to the loaded document, not to the
                // original.
                Assert.All(back.GetAllElements(), e => Assert.Same(back, e.RootDocument));
                Assert.Equal(doc.listSingleWall[0].Right, back.listSingleWall[0].Right);
                Assert.Equal(DoorType.default_singledoor, back.listDoor[0].DoorType);
                Assert.Equal(doc.listWallpaper.Count, back.listWallpaper.Count);
                // Equal triangle counts after cutting holes show the wallpaper and the openings it
                // is cut by both came back.
                Assert.Equal(doc.listWallpaper[0].GetMeshGeometry3d_HoleCutRemove().ListPolygon3d.Count,
                             back.listWallpaper[0].GetMeshGeometry3d_HoleCutRemove().ListPolygon3d.Count);

                SampleHouseDocument fromString = Document.LoadFromJsonString<SampleHouseDocument>(File.ReadAllText(path));
                Assert.Equal(Data(doc), Data(fromString));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void UndoStepsBackTheLastChange()
        {
            SampleHouseDocument doc = House.Import();
            doc.AutoSaveState = true;
            SingleWall wall = doc.listSingleWall[1];
            // Thickness starts at 0.2; the change to 0.3 is recorded because AutoSaveState is on.
            wall.Thickness = 0.3;
            Assert.True(doc.FallbackDocumentState());
            Assert.Equal(0.2, wall.Thickness, 6);

            var door = new Door(new Point3d(3.95, 0, 1), new Point3d(4.05, 0, 1.8), 2, 0.2);
            doc.Add(door);
            Assert.Contains(door, doc.listDoor);
            Assert.True(doc.FallbackDocumentState());
            Assert.DoesNotContain(door, doc.listDoor);
            // Both changes are undone, so a third call finds no state and returns false.
            Assert.False(doc.FallbackDocumentState());
        }
    }
}
