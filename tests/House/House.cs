// Helpers for the house tests: the small plan shipped in House/Data and its import.
using System;
using System.IO;
using EvteRex;
using EvteRex.Documents.Importer;

namespace Tests
{
    static class House
    {
        /// <summary>A 4 x 3 room (walls 0.2 thick) with a 0.9 door, a 1.2 window and a square pillar.</summary>
        public static string PlanPath { get { return Path.Combine(AppContext.BaseDirectory, "House", "Data", "plan_one_room.json"); } }
        public static string PlanJson { get { return File.ReadAllText(PlanPath); } }
        public static SampleHouseDocument Import() { return SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonString(PlanJson); }
    }
}
