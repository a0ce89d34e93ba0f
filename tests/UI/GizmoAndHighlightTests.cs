// The translate gizmo's axes on a turning object, highlight it (HighlightingController), occluders.
using AlleTor;
using SolraVik;
using UnityEngine;
using Xunit;

namespace Tests.UI
{
    public class GizmoAndHighlightTests : EngineRun
    {
        /// <summary>
        /// Compares vectors within 0.001, because rotated axes and projections carry float error;
        /// the failure message shows both values.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

        [Fact]
        public void TheTranslateGizmoDrawsTheAxesOfATurningTarget()
        {
            var target = new GameObject("chair");
            // Five units along +Z puts the target straight ahead of a camera left at the origin,
            // so it projects to the viewport centre (0.5, 0.5).
            target.transform.position = new Vector3(0, 0, 5);
            var cam = new GameObject("Main Camera", typeof(Camera));
            cam.AddComponent<GizmoTranslate>().Target = target.transform;
            var spin = target.AddComponent<RotationController>();
            // Only the Y speed is non-zero, so the target turns about the vertical axis alone.
            spin.speedX = spin.speedZ = 0; spin.speedY = 45;
            Frames(60);
            // A 45-degree turn about Y maps right to (cos 45, 0, -sin 45) = (0.7071, 0, -0.7071).
            Near(new Vector3(0.7071f, 0, -0.7071f), target.transform.right);
            Assert.Equal(6, GL.s_lines.Count);
            // The first line vertex sits at the target's projected position, the viewport centre,
            // with z dropped.
            Near(new Vector3(0.5f, 0.5f, 0), GL.s_lines[0].vertex);
            Vector3 tip = cam.GetComponent<Camera>().WorldToViewportPoint(target.transform.position + target.transform.right);
            // The tip of the turned right axis must still land right of centre, and line vertex 3
            // is expected at that tip.
            Assert.True(tip.x > 0.55f);
            Near(new Vector3(tip.x, tip.y, 0), GL.s_lines[3].vertex);
        }

        [Fact]
        public void KeysHighlightAndTheGuiButtonTogglesTheOccluder()
        {
            var chair = new GameObject("chair", typeof(HighlightingController));
            var ho = chair.GetComponent<HighlightableObject>();
            // Tab switches constant highlighting on; twenty frames pass before the value is
            // checked at 1.
            Ui.Tap(KeyCode.Tab);
            Frames(20);
            Assert.True(ho.Constantly);
            Assert.Equal(1f, ho.ConstantValue);
            Ui.Tap(KeyCode.Tab);
            Assert.False(ho.Constantly);
            // Q leaves the value at 1 while constant mode is off, and Z then clears both.
            Ui.Tap(KeyCode.Q);
            Assert.Equal(1f, ho.ConstantValue);
            Ui.Tap(KeyCode.Z);
            Assert.False(ho.Constantly);
            Assert.Equal(0f, ho.ConstantValue);

            var wall = new GameObject("wall", typeof(StaticOccluderController));
            // A static occluder is marked at once, while the moving one becomes an occluder only
            // after a click near the top-right corner, 120 pixels in and 65 down.
            Assert.True(wall.GetComponent<HighlightableObject>().Occluder);
            var moving = new GameObject("moving wall", typeof(OccluderController));
            Input.mousePosition = new Vector3(Screen.width - 120, Screen.height - 65, 0);
            Ui.Tap(KeyCode.Mouse0);
            Assert.True(moving.GetComponent<HighlightableObject>().Occluder);

            var lamp = new GameObject("lamp");
            // The outline helpers work through the HighlightableObject that then sits on the lamp:
            // adding sets its constant colour, and removing turns constant mode off.
            lamp.AddOutLineEffect(Color.green);
            Assert.Equal(Color.green, lamp.GetComponent<HighlightableObject>().ConstantColor);
            lamp.RemoveOutLineEffect();
            Assert.False(lamp.GetComponent<HighlightableObject>().Constantly);
        }
    }
}
