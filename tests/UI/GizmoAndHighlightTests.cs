// Job 10: move and rotate an object with the gizmos, highlight it (HighlightingController), occluders.
using AlleTor;
using RuntimeGizmos;
using SolraVik;
using UnityEngine;
using Xunit;

namespace Tests.UI
{
    public class GizmoAndHighlightTests : EngineRun
    {
        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

        [Fact]
        public void GizmoMovesTheTargetAndDrawsItsAxes()
        {
            var target = new GameObject("chair");
            target.transform.position = new Vector3(0, 0, 5);
            var cam = new GameObject("Main Camera", typeof(Camera));
            var mover = cam.AddComponent<TransformGizmo>();
            var axes = cam.AddComponent<GizmoTranslate>();
            mover.Target = axes.Target = target.transform;
            Frames(1);
            Assert.Equal(6, GL.s_lines.Count);
            Near(new Vector3(0.5f, 0.5f, 0), GL.s_lines[0].vertex);

            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(1);
            Assert.True(TransformGizmo.instense.IsTransforming);
            Vector3 right = cam.GetComponent<Camera>().WorldToScreenPoint(new Vector3(1, 0, 5));
            Input.mousePosition = right;
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, false);
            Frames(1);
            Assert.False(mover.IsTransforming);
            Near(new Vector3(1, 0, 5), target.transform.position);
            Near(new Vector3(right.x / Screen.width, 0.5f, 0), GL.s_lines[0].vertex);

            var spin = target.AddComponent<RotationController>();
            spin.speedX = spin.speedZ = 0; spin.speedY = 90;
            Frames(60);
            Near(new Vector3(0, 0, -1), target.transform.right);
            Vector3 tip = cam.GetComponent<Camera>().WorldToViewportPoint(target.transform.position + target.transform.right);
            Near(new Vector3(tip.x, tip.y, 0), GL.s_lines[3].vertex);
        }

        [Fact]
        public void KeysHighlightAndTheGuiButtonTogglesTheOccluder()
        {
            var chair = new GameObject("chair", typeof(HighlightingController));
            var ho = chair.GetComponent<HighlightableObject>();
            Ui.Tap(KeyCode.Tab);
            Frames(20);
            Assert.True(ho.Constantly);
            Assert.Equal(1f, ho.ConstantValue);
            Ui.Tap(KeyCode.Tab);
            Assert.False(ho.Constantly);
            Ui.Tap(KeyCode.Q);
            Assert.Equal(1f, ho.ConstantValue);
            Ui.Tap(KeyCode.Z);
            Assert.False(ho.Constantly);
            Assert.Equal(0f, ho.ConstantValue);

            var wall = new GameObject("wall", typeof(StaticOccluderController));
            Assert.True(wall.GetComponent<HighlightableObject>().Occluder);
            var moving = new GameObject("moving wall", typeof(OccluderController));
            Input.mousePosition = new Vector3(Screen.width - 120, Screen.height - 65, 0);
            Ui.Tap(KeyCode.Mouse0);
            Assert.True(moving.GetComponent<HighlightableObject>().Occluder);

            var lamp = new GameObject("lamp");
            lamp.AddOutLineEffect(Color.green);
            Assert.Equal(Color.green, lamp.GetComponent<HighlightableObject>().ConstantColor);
            lamp.RemoveOutLineEffect();
            Assert.False(lamp.GetComponent<HighlightableObject>().Constantly);
        }
    }
}
