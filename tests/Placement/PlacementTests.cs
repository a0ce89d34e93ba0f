// Furniture placement (Assets/Plugins/GalbevelObjectPlacement) through the scene a room would hold: a main
// camera looking down at a floor with a wall along z = 3, an event system with the mouse input module, and a
// sofa (a box 2 x 1 x 1 with its pivot at the bottom centre) with Target_UnityBoxCollider. The mouse is set
// through Input, as a device would.
using System;
using System.Collections.Generic;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Placement
{
    /// <summary>
    /// Drives furniture placement in a built-up room: a camera above and behind, a floor whose top
    /// is y = 0, a wall whose room-side face is z = 3, and an event system that turns mouse state
    /// set through Input into clicks. The constructor runs the start hooks and subscribes to
    /// Target_UnityBoxCollider's static selection events, recording them in m_events; Dispose
    /// unsubscribes and resets the mouse. Tests click or drag at screen points projected from world
    /// points, then check selection, the gizmo's target, sofa position and yaw, wall snapping, and
    /// which placement rules a tag gives.
    /// </summary>
    public class PlacementTests : EngineRun
    {
        /// <summary>
        /// Used by Screen to project world points to mouse positions.
        /// </summary>
        readonly Camera m_cam;
        /// <summary>
        /// Selection events in the order they fired, compared whole by the tests.
        /// </summary>
        readonly List<string> m_events = new List<string>();

        public PlacementTests()
        {
            Player.Placeholders.Register();
            // The Player's start hooks: the main-thread runner before the scene, Target_UnityBoxCollider's
            // click handlers after it (once per process, as at a start).
            Engine.RunInitializeHooks(typeof(Target_UnityBoxCollider).Assembly, RuntimeInitializeLoadType.BeforeSceneLoad);
            RunStartHooks();
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            m_cam = cam.AddComponent<Camera>();
            // Six up and six back, pitched 45 degrees down, so the origin is in view.
            cam.transform.position = new Vector3(0, 6, -6);
            cam.transform.rotation = Quaternion.Euler(45, 0, 0);
            var es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            es.AddComponent<StandaloneInputModule>();
            // Centre y -0.05 with height 0.1 puts the top face exactly at y = 0.
            Box("floor", ObjectTag.floor, new Vector3(0, -0.05f, 0), new Vector3(20, 0.1f, 20));
            // 0.2 thick around z 3.1, so its room-side face is at z = 3.0.
            Box("wall", ObjectTag.wall, new Vector3(0, 1.5f, 3.1f), new Vector3(20, 3, 0.2f));
            // The events are static, so handlers added here must be removed in Dispose or they
            // would keep firing into old instances.
            Target_UnityBoxCollider.OnAnySelectedEvent += OnAnySelected;
            Target_UnityBoxCollider.OnAnyDeSelectedEvent += OnAnyDeSelected;
        }
        public override void Dispose()
        {
            Target_UnityBoxCollider.OnAnySelectedEvent -= OnAnySelected;
            Target_UnityBoxCollider.OnAnyDeSelectedEvent -= OnAnyDeSelected;
            // Puts the mouse back at the origin so the next test does not start from this one's
            // last position.
            Input.mousePosition = Vector3.zero;
            base.Dispose();
        }
        void OnAnySelected(object s, Target_UnityBoxCollider.SelecteEventArgs e) { m_events.Add("selected " + e.selected.name); }
        void OnAnyDeSelected(object s, Target_UnityBoxCollider.SelecteEventArgs e) { m_events.Add("deselected " + e.selected.name); }

        static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }
        /// <summary>
        /// Box centre 0.5 up with height 1 puts the bottom at the pivot; the box is 2 wide along x
        /// and 1 deep along z, rotated by yaw about Y.
        /// </summary>
        static Target_UnityBoxCollider Sofa(string name, Vector3 position, float yaw = 0, string tag = "furniture")
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.position = position;
            go.transform.rotation = Quaternion.Euler(0, yaw, 0);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 0.5f, 0);
            box.size = new Vector3(2, 1, 1);
            var target = go.AddComponent<Target_UnityBoxCollider>();
            // One frame runs so the new component has started before the test uses it.
            Frames(1);
            return target;
        }
        /// <summary>
        /// Drops the depth, leaving only the screen x and y a mouse position carries.
        /// </summary>
        Vector3 Screen(Vector3 world) { Vector3 s = m_cam.WorldToScreenPoint(world); return new Vector3(s.x, s.y, 0); }
        /// <summary>
        /// Press holds the left button for one frame; Release lets go and runs two frames so the
        /// release is handled.
        /// </summary>
        static void Press(Vector3 at) { Input.mousePosition = at; Input.SetKey(KeyCode.Mouse0, true); Frames(1); }
        static void Release() { Input.SetKey(KeyCode.Mouse0, false); Frames(2); }
        void Click(Vector3 world) { Press(Screen(world)); Release(); }
        static void Near(float expected, float actual, float tolerance = 1e-3f) { Assert.True(Math.Abs(expected - actual) <= tolerance, expected + " != " + actual); }
        /// <summary>
        /// Signed angle about up from +z to the forward axis, so a rotation of Euler(0, 30, 0)
        /// reads back as 30.
        /// </summary>
        static float Yaw(Target_UnityBoxCollider t) { return Vector3.SignedAngle(Vector3.forward, t.transform.forward, Vector3.up); }
        /// <summary>Drags the held pointer in steps so that the point it grabbed goes over 'to' on the screen.</summary>
        static void DragTo(Vector3 from, Vector3 to)
        {
            // Five steps of one fifth each, three frames per step; the last step lands exactly on
            // 'to'.
            for (int i = 1; i <= 5; i++) { Input.mousePosition = from + (to - from) * (i / 5f); Frames(3); }
        }

        [Fact]
        public void ClickingTheSofaSelectsItAndClickingTheFloorDeselectsIt()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            // 0.8 m up hits the top of the 1 m high box at its centre.
            Click(new Vector3(0, 0.8f, 0));
            Assert.True(sofa.IsSelected);
            Assert.Equal(sofa.transform, TransformGizmo.instense.Target);
            Assert.Equal(new[] { "selected sofa" }, m_events);

            // (4, 0, 1) is floor clear of the sofa, which spans x -1..1.
            Click(new Vector3(4, 0, 1));
            Assert.False(sofa.IsSelected);
            Assert.Null(TransformGizmo.instense.Target);
            Assert.Equal(new[] { "selected sofa", "deselected sofa" }, m_events);
        }

        [Fact]
        public void ClickingAnotherItemLeavesOnlyThatOneSelected()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            var bed = Sofa("bed", new Vector3(-4, 0, 0));
            Click(new Vector3(0, 0.8f, 0));
            Click(new Vector3(-4, 0.8f, 0));
            Assert.False(sofa.IsSelected);
            Assert.True(bed.IsSelected);
            // Selecting the bed first deselects the sofa, so the events come in that order.
            Assert.Equal(new[] { "selected sofa", "deselected sofa", "selected bed" }, m_events);
        }

        [Fact]
        public void DraggingTheSofaMovesItAlongTheFloor()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            // The grab point is on the sofa top, above the pivot on screen.
            Vector3 grab = Screen(new Vector3(0, 0.8f, 0));
            Press(grab);
            // The screen vector from the grab point to the pivot; moving the mouse to a target
            // less this offset brings the pivot over the target.
            Vector3 offset = Screen(Vector3.zero) - grab;
            DragTo(grab, Screen(new Vector3(1.5f, 0, -1)) - offset);
            Release();
            // x and z get 0.01 because the final point comes from pixel positions; y must stay on
            // the floor.
            Near(1.5f, sofa.transform.position.x, 0.01f);
            Near(0f, sofa.transform.position.y);
            Near(-1f, sofa.transform.position.z, 0.01f);
            Assert.True(sofa.IsSelected);
        }

        [Fact]
        public void TheSofaIsPressedAndDraggedByAPartWithAColliderOfItsOwn()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            var front = new GameObject("front");   // its front panel, a collider of its own under the sofa
            front.transform.SetParent(sofa.transform, false);
            var box = front.AddComponent<BoxCollider>();
            // The panel spans z -0.7..-0.5, jutting 0.2 in front of the sofa body.
            box.center = new Vector3(0, 0.4f, -0.6f);
            box.size = new Vector3(2, 0.8f, 0.2f);
            // This ray hits the child panel, yet the selection event must name the sofa.
            Click(new Vector3(0, 0.4f, -0.7f));
            Assert.True(sofa.IsSelected);
            Assert.Equal(new[] { "selected sofa" }, m_events);

            Vector3 grab = Screen(new Vector3(0, 0.4f, -0.7f));
            Press(grab);
            Vector3 to = Screen(new Vector3(1.5f, 0, -1)) - (Screen(Vector3.zero) - grab);
            float highest = 0;   // on the floor all the way, not on its own front panel
            for (int i = 1; i <= 5; i++)
            {
                Input.mousePosition = grab + (to - grab) * (i / 5f);
                Frames(3);
                // Tracks the greatest height reached across the drag, not just the end position.
                highest = Math.Max(highest, sofa.transform.position.y);
            }
            Release();
            Near(0f, highest);
            Near(1.5f, sofa.transform.position.x, 0.01f);
            Near(-1f, sofa.transform.position.z, 0.01f);
            Assert.True(sofa.IsSelected);
        }

        [Fact]
        public void DraggedOverTheWallTheSofaStandsOnTheFloorAgainstIt()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            Vector3 grab = Screen(new Vector3(0, 0.8f, 0));
            Press(grab);
            Vector3 offset = Screen(Vector3.zero) - grab;
            // The target is on the wall, 1 m up at its centre line; the sofa must end on the floor
            // with its back against the face.
            DragTo(grab, Screen(new Vector3(0.5f, 1, 3)) - offset);
            Release();
            Near(0.5f, sofa.transform.position.x, 0.01f);
            Near(0f, sofa.transform.position.y);
            // Wall face at 3.0 less half the sofa's 1 m depth gives 2.5.
            Near(2.5f, sofa.transform.position.z);
        }

        [Fact]
        public void TheGizmoTurnsTheSelectedSofa()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            Click(new Vector3(0, 0.8f, 0));
            // E is held for one frame before the press on the pivot; the press must then start a
            // gizmo transform.
            Input.SetKey(KeyCode.E, true); Frames(1); Input.SetKey(KeyCode.E, false);
            Vector3 pivot = Screen(Vector3.zero);
            Press(pivot);
            Assert.True(TransformGizmo.instense.IsTransforming);
            // The test expects a 30 pixel move to the right to turn the sofa by 30 degrees.
            Input.mousePosition = pivot + new Vector3(30, 0, 0);
            Frames(3);
            Release();
            Near(30f, Yaw(sofa), 0.01f);
            Assert.True(sofa.IsSelected);
        }

        [Fact]
        public void ATurnThatEndsNearTheWallLineSnapsToIt()
        {
            // The back is at 2.9, 0.1 from the wall face, so the sofa counts as close to the wall.
            var sofa = Sofa("sofa", new Vector3(0, 0, 2.4f));
            Click(new Vector3(0, 0.8f, 2.4f));
            TransformGizmo.instense.type = TransformType.Rotate;
            Vector3 pivot = Screen(sofa.transform.position);
            Press(pivot);
            // A 7 pixel turn would give 7 degrees, close enough to the wall line to snap back to
            // 0.
            Input.mousePosition = pivot + new Vector3(7, 0, 0);
            Frames(2);
            Release();
            Near(0f, Yaw(sofa), 0.01f);

            Press(pivot);
            // Starting from the snapped 0, a 30 degree turn is kept.
            Input.mousePosition = pivot + new Vector3(30, 0, 0);
            Frames(2);
            Release();
            Near(30f, Yaw(sofa), 0.01f);
        }

        [Fact]
        public void SelectingAnItemByTheWallTurnsItOntoTheWallLineOnlyWhenClose()
        {
            // The near sofa's back is 0.1 from the wall; the far one at z 0 is 2.5 away, so only
            // the near one should straighten when selected.
            var sofa = Sofa("sofa", new Vector3(0, 0, 2.4f), yaw: -6);
            var far = Sofa("far", new Vector3(-4, 0, 0), yaw: -6);
            Click(new Vector3(0, 0.8f, 2.4f));
            Near(0f, Yaw(sofa), 0.01f);
            Click(new Vector3(-4, 0.8f, 0));
            Near(-6f, Yaw(far), 0.01f);
        }

        [Fact]
        public void PresetFurnitureIsSelectableButHasNoPlacementRules()
        {
            var preset = Sofa("preset", Vector3.zero, tag: ObjectTag.PreSetFurniture);
            // The preset tag gives the target no rules.
            Assert.Empty(preset.Rules);
            Vector3 grab = Screen(new Vector3(0, 0.8f, 0));
            Press(grab);
            Assert.True(preset.IsSelected);
            DragTo(grab, grab + new Vector3(100, 0, 0));
            Release();
            // Selected but with no rules, a 100 pixel drag must leave it at the origin.
            Near(0f, preset.transform.position.magnitude);

            var sofa = Sofa("sofa", new Vector3(-4, 0, 0));
            Assert.IsType<Rule_MoveOnGround_default>(sofa.GetRule<Rule_MoveOnGround_default>());
            // An ordinary furniture tag gives three rules, one of them Rule_MoveOnGround_default.
            Assert.Equal(3, sofa.Rules.Count);
        }

        [Fact]
        public void ADisabledRuleLeavesTheSofaWhereItIs()
        {
            var sofa = Sofa("sofa", Vector3.zero);
            // Only the ground move rule is turned off; the sofa staying at the origin shows the
            // drag moves it through that rule.
            sofa.GetRule<Rule_MoveOnGround_default>().Enable = false;
            Vector3 grab = Screen(new Vector3(0, 0.8f, 0));
            Press(grab);
            DragTo(grab, grab + new Vector3(100, 0, 0));
            Release();
            Near(0f, sofa.transform.position.magnitude);
        }
    }
}
