// The house document becomes the 3D house in the scene (SampleHouseDocumentBehaviour.CreateNew):
// element objects under their group roots, wall meshes with the openings cut, colliders, the local
// door/window/pillar models (blank placeholders) and the room's light.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvteRex;
using EvteRex.Elements;
using EvteRex.Elements.Hard;
using TorsaNor;
using TorsaNor.DAL.local;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Builds the house, then probes the result with raycasts against colliders and with model
    /// transforms. EngineRun supplies the frame stepping.
    /// </summary>
    public class BuildTests : EngineRun
    {
        /// <summary>Builds the document and runs frames until every element's refresh has finished.</summary>
        internal static SampleHouseDocumentBehaviour Build(SampleHouseDocument doc, List<float> progress = null)
        {
            // Registered before building, so the local door, window and pillar models can be
            // created.
            Player.Placeholders.Register();
            bool done = false;
            string error = null;
            var house = SampleHouseDocumentBehaviour.CreateNew(doc, p => progress?.Add(p), () => done = true, e => error = e);
            // Capped at 2000 frames. The done callback alone is not enough; every hard element
            // must also have its collider. The sleep lets work off the main thread progress
            // between frames.
            for (int i = 0; i < 2000 && !(done && Finished(house)); i++) { Frames(1); Thread.Sleep(1); }
            Assert.Null(error);
            Assert.True(done && Finished(house), "house not built");
            return house;
        }

        /// <summary>Hard elements get their collider last, after the mesh and texture.</summary>
        internal static bool Finished(SampleHouseDocumentBehaviour house)
        {
            // A document without hard elements counts as finished at once, since All on an empty
            // sequence is true.
            return house.GetComponentsInChildren<ElementBehaviour>()
                .Where(e => e.Element is HardElement).All(e => e.GetComponent<MeshCollider>() != null);
        }

        static ElementBehaviour Of(Element e) { return ElementBehaviour.FindElementBehaviour(e); }

        [Fact]
        public void PlanBecomesHouseInScene()
        {
            SampleHouseDocument doc = House.Import();
            var progress = new List<float>();
            SampleHouseDocumentBehaviour house = Build(doc, progress);

            // The last progress report must be the full value.
            Assert.Equal(1f, progress.Last());
            Assert.Same(house, SampleHouseDocumentBehaviour.GetLast());
            Assert.Equal(4, house.transform.Find("wallRoot").childCount);
            // One behaviour per document element: none missing, none duplicated.
            Assert.Equal(doc.GetAllElements().Length, house.GetComponentsInChildren<ElementBehaviour>().Length);

            // wall 0 runs (0,0)-(4,0) at z = 0, 0.2 thick, with the door from x 1.0 to 1.9, 2.0 high
            MeshCollider wall0 = Of(doc.listSingleWall[0]).GetComponent<MeshCollider>();
            Assert.True(wall0.sharedMesh.vertexCount > 0);
            // A ray from z = -1 along +z at x = 3, clear of the door, meets the outer face at half
            // the 0.2 thickness.
            Assert.True(wall0.Raycast(new Ray(new Vector3(3f, 1f, -1f), Vector3.forward), out RaycastHit hit, 10f));
            Assert.Equal(-0.1f, hit.point.z, 3);
            // x = 1.45 is the middle of the door's 1.0..1.9 span, and y = 1 is below its 2.0 top,
            // so the ray must pass through the opening.
            Assert.False(wall0.Raycast(new Ray(new Vector3(1.45f, 1f, -1f), Vector3.forward), out hit, 10f));
            // The same x at y = 2.3 is above the door and must hit the wall.
            Assert.True(wall0.Raycast(new Ray(new Vector3(1.45f, 2.3f, -1f), Vector3.forward), out hit, 10f));
            // the window on wall 2 (z = 3) from x 1.8 to 3.0, 0.9 to 2.3 high
            MeshCollider wall2 = Of(doc.listSingleWall[2]).GetComponent<MeshCollider>();
            // y = 1.5 lies within the window's 0.9..2.3 height, so the ray passes; y = 0.5 is
            // below the sill and hits.
            Assert.False(wall2.Raycast(new Ray(new Vector3(2.4f, 1.5f, 4f), new Vector3(0, 0, -1)), out hit, 10f));
            Assert.True(wall2.Raycast(new Ray(new Vector3(2.4f, 0.5f, 4f), new Vector3(0, 0, -1)), out hit, 10f));

            // floor and ceiling are hit from above and below
            MeshCollider floor = Of(doc.listFloor[0]).GetComponent<MeshCollider>();
            Assert.True(floor.Raycast(new Ray(new Vector3(2f, 1f, 1.5f), new Vector3(0, -1, 0)), out hit, 10f));

            // the door's placeholder model is placed at the opening and sized to it
            LocalModel door = Of(doc.listDoor[0]).GetComponentInChildren<LocalModel_door>();
            Assert.NotNull(door);
            // x = (1.0 + 1.9) / 2 on the floor and on wall 0's centre line.
            Assert.Equal(new Vector3(1.45f, 0f, 0f), door.transform.position);
            Assert.Equal(0.9f, door.transform.localScale.x, 4);
            Assert.Equal(2.0f, door.transform.localScale.y, 4);
            Assert.NotNull(door.GetComponentInChildren<MeshCollider>());
            Assert.NotNull(Of(doc.listWindow[0]).GetComponentInChildren<LocalModel_window>());
            Assert.NotNull(Of(doc.listPillar[0]).GetComponentInChildren<LocalModel_pillar>());

            Light light = Of(doc.listLightSource[0]).GetComponent<Light>();
            Assert.Equal(LightType.Point, light.type);
            Assert.Equal(2.16f, light.transform.position.y, 3);
        }
    
        [Fact]
        public void AWallMadeThickerIsRebuiltAtItsNewThickness()
        {
            SampleHouseDocument doc = House.Import();
            Build(doc);
            // wall 0 (z = 0) made 0.4 thick: the document's change refreshes its mesh, whose outer face moves to z = -0.2
            doc.listSingleWall[0].Thickness = 0.4;
            // No frames run between setting the thickness and reading the mesh, so the rebuild
            // must happen within the set itself.
            Mesh wall0 = Of(doc.listSingleWall[0]).GetComponent<MeshFilter>().sharedMesh;
            // The outer face sits at half the new 0.4 thickness.
            Assert.Equal(-0.2f, wall0.vertices.Min(v => v.z), 3);
        }

        [Fact]
        public void SavedHouseJsonBuildsAndCtrlZUndoesAnAdd()
        {
            // Round-trips the document through its JSON before building.
            string json = House.Import().SaveToJsonString();
            SampleHouseDocument doc = Document.LoadFromJsonString<SampleHouseDocument>(json);
            SampleHouseDocumentBehaviour house = Build(doc);
            Transform pillars = house.transform.Find("pillarRoot");
            Assert.Equal(1, pillars.childCount);
            Assert.NotNull(Of(doc.listSingleWall[0]).GetComponent<MeshCollider>().sharedMesh);

            // Turned on before the add; the Ctrl+Z below expects that add to be undone.
            doc.AutoSaveState = true;
            var pillar = new Pillar { PillarType = PillarType.default_pollar_circular, R = 0.3, Height = 2.7, Position = new RaltaRel.Common.Point3d(3, 0, 2) };
            doc.Add(pillar);
            // the pillar's mesh is made on the thread pool: frames run until its model is placed
            for (int i = 0; i < 2000 && Of(pillar)?.GetComponentInChildren<LocalModel_pillar>() == null; i++) { Frames(1); Thread.Sleep(1); }
            Assert.Equal(2, pillars.childCount);
            Assert.NotNull(Of(pillar).GetComponentInChildren<LocalModel_pillar>());

            // Ctrl is held while Z is down for one frame, then Z is released and two more frames
            // run before Ctrl is let go.
            Input.SetKey(KeyCode.LeftControl, true);
            Input.SetKey(KeyCode.Z, true);
            Frames(1);
            Input.SetKey(KeyCode.Z, false);
            Frames(2);
            Input.SetKey(KeyCode.LeftControl, false);
            Assert.DoesNotContain(pillar, doc.listPillar);
            Assert.Equal(1, pillars.childCount);
            // Undoing the add also removes the pillar's scene object, not just its document entry.
            Assert.Null(Of(pillar));
        }

        [Fact]
        public void BuildingTheHouseAgainReplacesTheFirstAndEditsReachOnlyTheNew()
        {
            SampleHouseDocument doc = House.Import();
            GameObject first = Build(doc).gameObject;
            // A second build from the same document must replace the first house.
            SampleHouseDocumentBehaviour house = Build(doc);
            // One frame lets the destruction take effect; Unity's overloaded == then reports the
            // first object as null.
            Frames(1);
            Assert.True(first == null);
            // Counting across the whole scene shows the first house left no element objects
            // behind.
            Assert.Equal(doc.GetAllElements().Length, UnityEngine.Object.FindObjectsOfType<ElementBehaviour>().Length);

            var pillar = new Pillar { PillarType = PillarType.default_pollar_circular, R = 0.3, Height = 2.7, Position = new RaltaRel.Common.Point3d(3, 0, 2) };
            doc.Add(pillar);
            for (int i = 0; i < 2000 && Of(pillar)?.GetComponentInChildren<LocalModel_pillar>() == null; i++) { Frames(1); Thread.Sleep(1); }
            // The new pillar must land under the new house's pillarRoot, and the count check below
            // shows the old house gained nothing.
            Assert.Equal(2, house.transform.Find("pillarRoot").childCount);
            Assert.Equal(doc.GetAllElements().Length, UnityEngine.Object.FindObjectsOfType<ElementBehaviour>().Length);
        }
}
}
