// Rules the import rests on: zero-length walls dropped with the rooms' wall ids renumbered, the inside face of
// each wall found from the floor outline (skirting and wallpaper go there, doors on inner walls open), and the
// door and window models picked by the drawn kind and width.
using System;
using System.Linq;
using EvteRex;
using EvteRex.Documents.Importer;
using EvteRex.Elements.Hard;
using Newtonsoft.Json.Linq;
using RaltaRel.Common;
using Xunit;

namespace Tests
{
    public class ImportRuleTests
    {
        static SampleHouseDocument Import(JObject plan) { return SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonString(plan.ToString()); }

        [Fact]
        public void ZeroLengthWallIsDroppedAndRoomsRenumbered()
        {
            JObject plan = JObject.Parse(House.PlanJson);
            // a point on top of point 1 and a zero-length wall in front of the others; the room's ids shift by one
            ((JArray)plan["m_szPoint"]).Add(new JObject { ["x"] = 4.0, ["y"] = 0.0 });
            ((JArray)plan["m_szWall"]).Insert(0, new JObject { ["m_nStartIndex"] = 1, ["m_nEndIndex"] = 4, ["m_fThickness"] = 0.2, ["m_fHeight"] = 2.8 });
            plan["m_szRoom"][0]["m_szWall"] = new JArray(1, 2, 3, 4);

            SampleHouseDocument doc = Import(plan);
            SampleHouseDocument plain = House.Import();
            Assert.Equal(4, doc.listSingleWall.Count);
            Assert.Equal(plain.listFloor[0].Shape.Points, doc.listFloor[0].Shape.Points);
            Assert.Equal(12, doc.listLightSource[0].point_radius * doc.listLightSource[0].point_radius / 4, 6);
        }

        [Fact]
        public void InsideFacesGetSkirtingAndWallpaperAndInnerDoorsOpen()
        {
            SampleHouseDocument doc = House.Import();
            var centre = new Point3d(2, 0, 1.5);
            foreach (Wallpaper w in doc.listWallpaper)
            {
                Point3d mid = (Point3d)(((Vector3d)w.WallLeft + (Vector3d)w.WallRight) / 2);
                Assert.True(Vector3d.Dot(w.Normal, centre - mid) > 0, "wallpaper faces away from the room");
            }
            Assert.Equal(DoorState.close, doc.listDoor[0].DoorState);

            // a wall across the room (x = 2) is inside on both faces: two of each, and its door opens
            JObject plan = JObject.Parse(House.PlanJson);
            ((JArray)plan["m_szPoint"]).Add(new JObject { ["x"] = 2.0, ["y"] = 0.0 });
            ((JArray)plan["m_szPoint"]).Add(new JObject { ["x"] = 2.0, ["y"] = 3.0 });
            var door = JObject.Parse(plan["m_szWall"][0]["m_szDataDoor"][0].ToString());
            door["m_vLeftPoint"] = new JObject { ["x"] = 2.0, ["y"] = 1.0 };
            door["m_vRightPoint"] = new JObject { ["x"] = 2.0, ["y"] = 1.8 };
            ((JArray)plan["m_szWall"]).Add(new JObject { ["m_nStartIndex"] = 4, ["m_nEndIndex"] = 5, ["m_fThickness"] = 0.1, ["m_fHeight"] = 2.8, ["m_szDataDoor"] = new JArray(door) });
            doc = Import(plan);
            SingleWall inner = doc.listSingleWall[4];
            Assert.True(inner.IsNomelLeftInHouse && inner.IsNomelRightInHouse);
            Assert.Equal(6, doc.listSkirtingLine.Count);
            Assert.Equal(6, doc.listWallpaper.Count);
            Assert.Equal(DoorState.open, doc.listDoor.Single(d => d.Left.X == 2).DoorState);
        }

        [Theory]
        [InlineData(0, 0.9, DoorType.default_singledoor)]   // onerotate, narrow
        [InlineData(0, 1.55, DoorType.default_doubledoor)]  // a wide single-swing door becomes a double one
        [InlineData(0, 2.0, DoorType.default_slidingdoor)]
        [InlineData(2, 1.0, DoorType.default_slidingdoor)]  // pash
        [InlineData(3, 0.9, DoorType.none)]                 // hole
        public void DoorModelFollowsKindAndWidth(int kind, double width, DoorType expected)
        {
            JObject plan = JObject.Parse(House.PlanJson);
            JToken door = plan["m_szWall"][0]["m_szDataDoor"][0];
            door["doorType"] = kind;
            door["m_vRightPoint"]["x"] = 1.0 + width;
            SampleHouseDocument doc = Import(plan);
            Assert.Equal(expected, doc.listDoor[0].DoorType);
            Assert.Equal(width, doc.listDoor[0].Width, 5);
        }

        [Theory]
        [InlineData(1, 1.0, WindowType.default_baywindow)]
        [InlineData(2, 2.4, WindowType.default_frenchwindow)]
        public void WindowModelFollowsKind(int kind, double width, WindowType expected)
        {
            JObject plan = JObject.Parse(House.PlanJson);
            JToken window = plan["m_szWall"][2]["m_szDataWindow"][0];
            window["windowType"] = kind;
            window["m_vRightPoint"]["x"] = 3.0 - width;
            SampleHouseDocument doc = Import(plan);
            Assert.Equal(expected, doc.listWindow[0].WindowType);
            Assert.Equal(0.9, doc.listWindow[0].Left.Y, 5);
        }
    }
}
