// The control view beside selected furniture (ControlView_furniturePut, opened by the facade's selection
// hook through Api.ControlView_furniturePut_Show; its prefab is Player/Placeholders'). It starts in the ground-plane
// mode; a mode button switches to moving along the camera's left-right (X), its depth (Z), up and down (Y) or to
// turning; the selected mode's button then steps the item: a left click 0.5 one way (5 degrees for the turn), a
// right click back. The panel keeps 100 px to the right of the item on the screen. (Selecting and the drag along
// the floor: tests/Placement.)
using System;
using GalbeZo;
using GalbeZo.UIView;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Mall
{
    public class ControlViewTests : EngineRun
    {
        readonly Camera cam;
        readonly Transform sofa;
        readonly ControlView_furniturePut view;

        public ControlViewTests()
        {
            Player.Placeholders.Register();
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            cam = camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 5, -5);
            camera.transform.rotation = Quaternion.Euler(45, 0, 0);
            sofa = new GameObject("sofa").transform;
            sofa.position = new Vector3(1, 0, 2);
            view = Api.ControlView_furniturePut_Show(sofa, cam);
            Frames(1);
        }

        static void Click(GalbevelUIButton b, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            ExecuteEvents.Execute(b.gameObject, new PointerEventData(EventSystem.current) { button = button }, ExecuteEvents.pointerClickHandler);
        }
        static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual); }

        [Fact]
        public void ModeButtonsSwitchAndTheSelectedOneStepsTheItemAlongTheCamerasAxes()
        {
            Assert.True(view.selected_mov_xz);
            Assert.True(view.sbtn_mov_xz.gameObject.activeSelf);
            Assert.False(view.btn_mov_xz.gameObject.activeSelf);

            Click(view.btn_mov_x);
            Assert.True(view.selected_mov_x && !view.selected_mov_xz);
            Assert.True(view.sbtn_mov_x.gameObject.activeSelf && !view.btn_mov_x.gameObject.activeSelf);
            Assert.True(view.btn_mov_xz.gameObject.activeSelf && !view.sbtn_mov_xz.gameObject.activeSelf);
            Click(view.sbtn_mov_x);
            Near(new Vector3(0.5f, 0, 2), sofa.position); // the camera's left
            Click(view.sbtn_mov_x, PointerEventData.InputButton.Right);
            Near(new Vector3(1, 0, 2), sofa.position);

            Click(view.btn_mov_z);
            Click(view.sbtn_mov_z);
            Near(new Vector3(1, 0, 2.5f), sofa.position); // away from the camera, along the floor
            Click(view.btn_mov_y);
            Click(view.sbtn_mov_y);
            Click(view.sbtn_mov_y);
            Near(new Vector3(1, 1, 2.5f), sofa.position);
            Click(view.sbtn_mov_y, PointerEventData.InputButton.Right);
            Near(new Vector3(1, 0.5f, 2.5f), sofa.position);

            // the panel sits 100 px right of the item on the screen
            Frames(1);
            Vector3 at = cam.WorldToScreenPoint(sofa.position);
            Assert.Equal(new Vector2(at.x + 100, at.y), view.contentPanel.GetComponent<RectTransform>().anchoredPosition);
        }

        [Fact]
        public void TheTurnButtonTurnsTheItemByFiveDegreeSteps()
        {
            // round the circle and back, a step at a time (the angle read back is a hair off the step's multiple)
            Click(view.btn_rot_xz);
            for (int i = 1; i <= 71; i++) { Click(view.sbtn_rot_xz); Assert.Equal(5f * i, sofa.localEulerAngles.y, 3); }
            for (int i = 70; i >= 3; i--) { Click(view.sbtn_rot_xz, PointerEventData.InputButton.Right); Assert.Equal(5f * i, sofa.localEulerAngles.y, 3); }
            Assert.Equal(15f, sofa.localEulerAngles.y, 3);
            Click(view.sbtn_rot_xz, PointerEventData.InputButton.Right);
            Assert.Equal(10f, sofa.localEulerAngles.y, 3);

            // off the five-degree grid (as a drag leaves it): to the next step either way
            sofa.localEulerAngles = new Vector3(0, 42, 0);
            Click(view.sbtn_rot_xz);
            Assert.Equal(45f, sofa.localEulerAngles.y, 3);
            sofa.localEulerAngles = new Vector3(0, 42, 0);
            Click(view.sbtn_rot_xz, PointerEventData.InputButton.Right);
            Assert.Equal(40f, sofa.localEulerAngles.y, 3);
        }
    }
}
