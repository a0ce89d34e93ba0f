// A 2D plan JSON (the editor's DataBlue) becomes a 3D house document through the importer.
using System;
using System.Linq;
using EvteRex;
using EvteRex.Documents.Importer;
using EvteRex.Elements.Hard;
using RaltaRel.Common;
using Xunit;

namespace Tests
{
    public class ImportTests
    {
        [Fact]
        public void PlanFileBecomesHouseDocument()
        {
            SampleHouseDocument doc = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonFile(House.PlanPath);

            Assert.Equal(4, doc.listSingleWall.Count);
            Assert.All(doc.listSingleWall, w => { Assert.Equal(2.7, w.Height, 6); Assert.Equal(0.2, w.Thickness, 6); });
            Assert.Single(doc.listFloor);
            Assert.Single(doc.listCeiling);
            Assert.Equal(4, doc.listFloor[0].Shape.Points.Count);
            Assert.Single(doc.listDoor);
            Assert.Equal(DoorType.default_singledoor, doc.listDoor[0].DoorType);
            Assert.Single(doc.listWindow);
            Assert.Equal(WindowType.default_window, doc.listWindow[0].WindowType);
            Assert.Single(doc.listPillar);
            Assert.Equal(PillarType.default_pollar_square, doc.listPillar[0].PillarType);
            // each outer wall has one face inside the room: one skirting line and one wallpaper each
            Assert.Equal(4, doc.listSkirtingLine.Count);
            Assert.Equal(4, doc.listWallpaper.Count);
            Assert.Single(doc.listLightSource);
            Assert.Equal(2 * Math.Sqrt(12), doc.listLightSource[0].point_radius, 4);
            Assert.All(doc.GetAllElements(), e => Assert.Same(doc, e.RootDocument));
        }
    }
}
