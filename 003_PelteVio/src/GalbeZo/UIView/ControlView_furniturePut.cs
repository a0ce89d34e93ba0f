/*
 * Shows a gizmo panel for moving and turning one target object in the scene, seen through a given
 * camera. Start wires five mode buttons that set exactly one selection flag and refresh the panel,
 * and five step buttons that move or turn the target by fixed amounts on left or right click.
 * While the left mouse button is held after a press on the target's collider, Update casts the
 * cursor ray onto planes through the target and moves it along the selected axis or plane, or
 * turns it with horizontal mouse motion. The panel follows the target's screen position every
 * frame.
 */
using TorlaDex;
using TorlaDex.Components;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GalbeZo.UIView
{
    public class ControlView_furniturePut : MonoBehaviour
    {
        /// <summary>
        /// Object being edited; set through SetUIData and read by every handler and by Update, so
        /// it must be assigned before Start runs.
        /// </summary>
        public Transform targetTransform;
        /// <summary>
        /// The btn_ buttons pick a mode; the sbtn_ buttons below are the step buttons shown only
        /// for the mode that is picked.
        /// </summary>
        public GalbevelUIButton btn_mov_x;
        public GalbevelUIButton btn_mov_z;
        public GalbevelUIButton btn_mov_xz;
        public GalbevelUIButton btn_mov_y;
        public GalbevelUIButton btn_rot_xz;

        public GalbevelUIButton sbtn_mov_x;
        public GalbevelUIButton sbtn_mov_z;
        public GalbevelUIButton sbtn_mov_xz;
        public GalbevelUIButton sbtn_mov_y;
        public GalbevelUIButton sbtn_rot_xz;

        public Image backPanel;
        public GameObject contentPanel;

        public Camera looker;
        /// <summary>
        /// Mode flags; the click handlers clear all of them and then set one, so after a click
        /// exactly one is true.
        /// </summary>
        public bool selected_mov_x = false;
        public bool selected_mov_y = false;
        public bool selected_mov_z = false;
        public bool selected_mov_xz = false;
        public bool selected_rot_xz = false;

        /// <summary>
        /// Drag gate: set only by a pointer-down on the target's own collider and cleared on left
        /// mouse release, so dragging elsewhere on screen never moves the target.
        /// </summary>
        bool needOP = false;

        /// <summary>
        /// Loads the prefab from Resources, then sets target and camera before activation, so Start
        /// and the first Update already see both.
        /// </summary>
        public static ControlView_furniturePut Show(Transform target,Camera looker)
        {
            var prefab = Resources.Load<ControlView_furniturePut>("UIView/ControlView_furniturePut");
            var view = UnityEngine.Object.Instantiate(prefab);
            view.SetUIData(target,looker);
            view.gameObject.SetActive(true);
            return view;
        }


        /// <summary>
        /// Screen offset from the cursor to the target, taken at pointer-down, so a drag keeps the
        /// grab point instead of snapping the target's centre to the cursor.
        /// </summary>
        Vector3 uioffset;
        public void clear_xyzxz()
        {
            selected_rot_xz = selected_mov_x = selected_mov_y = selected_mov_z = selected_mov_xz = false;
        }
        /// <summary>
        /// Hides all ten buttons, then for the chosen mode shows its step button and the other four
        /// mode buttons; for example with selected_mov_y only sbtn_mov_y and btn_mov_x, z, xz and
        /// rot_xz end up visible.
        /// </summary>
        public void updateui()
        {
            btn_mov_x.Vanish();
            btn_mov_y.Vanish();
            btn_mov_z.Vanish();
            btn_mov_xz.Vanish();
            btn_rot_xz.Vanish();

            sbtn_mov_x.Vanish();
            sbtn_mov_y.Vanish();
            sbtn_mov_z.Vanish();
            sbtn_mov_xz.Vanish();
            sbtn_rot_xz.Vanish();


            if (selected_mov_x)
            {
                sbtn_mov_x.Show();
                btn_mov_x.Vanish();

                btn_mov_y.Show();
                btn_mov_z.Show();
                btn_mov_xz.Show();
                btn_rot_xz.Show();
            }
            if (selected_mov_y)
            {
                sbtn_mov_y.Show();
                btn_mov_x.Show();
                btn_mov_y.Vanish();

                btn_mov_z.Show();
                btn_mov_xz.Show();
                btn_rot_xz.Show();
            }
            if (selected_mov_z)
            {
                sbtn_mov_z.Show();

                btn_mov_x.Show();
                btn_mov_y.Show();
                btn_mov_z.Vanish();

                btn_mov_xz.Show();
                btn_rot_xz.Show();
            }
            if (selected_mov_xz)
            {
                sbtn_mov_xz.Show();
                btn_mov_x.Show();
                btn_mov_y.Show();
                btn_mov_z.Show();
                btn_mov_xz.Vanish();
                btn_rot_xz.Show();
            }
            if (selected_rot_xz)
            {
                sbtn_rot_xz.Show();
                btn_mov_x.Show();
                btn_mov_y.Show();
                btn_mov_z.Show();
                btn_mov_xz.Show();
                btn_rot_xz.Vanish();
            }

            Debug.Log("x="+ selected_mov_x +"   y=" +selected_mov_y+ "  z=" + selected_mov_z + "xz=" + selected_mov_xz);
        }

        // Use this for initialization
        public void Start()
        {
            btn_mov_x.Show();
            btn_mov_y.Show();
            btn_mov_z.Show();
            btn_mov_xz.Show();
            btn_rot_xz.Show();

            sbtn_mov_x.Vanish();
            sbtn_mov_y.Vanish();
            sbtn_mov_z.Vanish();
            sbtn_mov_xz.Vanish();
            sbtn_rot_xz.Vanish();

            // Each mode button selects its mode and redraws the panel; clear_xyzxz first keeps the
            // modes exclusive.
            btn_mov_x.OnPointerClickEvent += (sed, e) =>
            {
                clear_xyzxz();
                selected_mov_x=true;
                updateui();
            };
            btn_mov_y.OnPointerClickEvent += (sed, e) =>
            {
                clear_xyzxz();
                selected_mov_y = true;
                updateui();
            };
            btn_mov_z.OnPointerClickEvent += (sed, e) =>
            {
                clear_xyzxz();
                selected_mov_z = true;
                updateui();
            };
            btn_mov_xz.OnPointerClickEvent += (sed, e) =>
            {
                clear_xyzxz();
                selected_mov_xz = true;
                updateui();
            };
            btn_rot_xz.OnPointerClickEvent += (sed, e) =>
            {
                clear_xyzxz();
                selected_rot_xz = true;
                updateui();
            };


            // Steps 0.5 units along the camera's left direction flattened onto the ground: left
            // click moves toward screen left, right click the other way.
            sbtn_mov_x.OnPointerClickEvent += (sed, e) =>
            {
                // If the camera looks straight down or up, the flattened direction is zero, and
                // normalizing gives zero, so the step does nothing.
                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                if (e.Data.button == PointerEventData.InputButton.Left)
                {
                    targetTransform.position += l * 0.5f;
                }
                if (e.Data.button == PointerEventData.InputButton.Right)
                {
                    targetTransform.position += l * -0.5f;
                }


            };

            // Steps 0.5 units along world up on left click and down on right click, whatever the
            // camera's direction.
            sbtn_mov_y.OnPointerClickEvent += (sed, e) =>
            {
                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                if (e.Data.button == PointerEventData.InputButton.Left)
                {
                    targetTransform.position += up * 0.5f;
                }
                if (e.Data.button == PointerEventData.InputButton.Right)
                {
                    targetTransform.position += up * -0.5f;
                }


            };

            // Steps 0.5 units along the camera's forward direction flattened onto the ground, away
            // from the camera on left click and toward it on right click.
            sbtn_mov_z.OnPointerClickEvent += (sed, e) =>
            {
                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                if (e.Data.button == PointerEventData.InputButton.Left)
                {
                    targetTransform.position += f * 0.5f;
                }
                if (e.Data.button == PointerEventData.InputButton.Right)
                {
                    targetTransform.position += f * -0.5f;
                }


            };

            sbtn_mov_xz.OnPointerClickEvent += (sed, e) =>
            {

                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                if (e.Data.button == PointerEventData.InputButton.Left)
                {

                }
                if (e.Data.button == PointerEventData.InputButton.Right)
                {

                }
            };

            // Snaps the Y angle to the next multiple of 5 degrees upward on left click and
            // downward on right click, treating angles within 0.01 of a multiple as lying on it.
            sbtn_rot_xz.OnPointerClickEvent += (sed, e) =>
            {
                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                if (e.Data.button == PointerEventData.InputButton.Left)
                {
                    var t = targetTransform.localEulerAngles;
                    Debug.Log("Rotate.y: " + t.y);
                    // Left click examples: 35 gives 5*7+5 = 40; 37 gives 5*Ceil(7.4) = 40; 39.995
                    // is close under 40, so it gives 5*Ceil(7.999)+5 = 45.
                    if (t.y % 5f <= 0.01)
                    {
                        Debug.Log("222223333: ");
                        t.y = 5* Mathf.FloorToInt(t.y / 5) + 5;
                    }
                    else if (5f - t.y % 5f < 0.01)
                    {
                        t.y = 5 * Mathf.CeilToInt(t.y / 5) + 5;
                    }
                    else
                    {
                        Debug.Log("333333: ");
                        t.y = 5 * Mathf.CeilToInt(t.y / 5);
                    }
                    targetTransform.localEulerAngles = t;
                    Debug.Log(" After Rotate.y: " + t.y);
                }
                // Right click examples: 35 gives 5*7-5 = 30; 37 gives 5*Floor(7.4) = 35; 39.995
                // gives 5*Floor(7.999) = 35.
                if (e.Data.button == PointerEventData.InputButton.Right)
                {
                    var t = targetTransform.localEulerAngles;
                    Debug.Log("Rotate.y: " + t.y);
                    if (t.y % 5f <= 0.01 ) {

                        Debug.Log("222221111: ");
                        t.y = 5* Mathf.FloorToInt(t.y / 5) - 5;

                    }
                    else if (5f - t.y % 5f < 0.01)
                    {
                        t.y = 5 * Mathf.FloorToInt(t.y / 5);
                    }
                    else
                    {
                        Debug.Log("22222: ");
                        t.y = 5 * Mathf.FloorToInt(t.y / 5);
                    }
                    targetTransform.localEulerAngles = t;
                    Debug.Log(" After Rotate.y: " + t.y);
                }
            };


            // Static event raised for a pointer-down on any such collider; only a press on the
            // collider that belongs to the target opens the drag gate.
            Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider.OnAnyPointerDownEvent += (sed, e) =>
            {
                var a = sed as Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider;
                if(a.transform== targetTransform)
                {
                    needOP = true;
                    var pos = looker.WorldToScreenPoint(targetTransform.position);
                    // For example, target on screen at (400,300) and press at (380,310) gives an
                    // offset of (20,-10), added to the cursor for every later ray.
                    uioffset = pos - Input.mousePosition;

                }
            };

            // Starts in ground-plane move mode, overriding the all-visible button state set above.
            clear_xyzxz();
            selected_mov_xz = true;
            updateui();
        }




        /// <summary>
        /// Returns the point where the ray meets the plane, or null when Plane.Raycast reports no
        /// hit, that is, when the ray is parallel or the plane lies behind the origin.
        /// </summary>
        Vector3? raycast_plane(Ray ray,Plane plane)
        {
            float enter = 0.0f;
            if (plane.Raycast(ray, out enter))
            {
                //Get the point that is clicked
                Vector3 hitPoint = ray.GetPoint(enter);
                return hitPoint;
            }
            return null;
        }
        void Update()
        {

            // Places the panel 100 pixels to the right of the target's screen point every frame,
            // whether or not a drag is active.
            Vector2 screenPos = looker.WorldToScreenPoint(targetTransform.position);
            screenPos.x += 100f;
            SetUIPosition(screenPos);

            float mouseX = Input.GetAxis("Mouse X");
            float mouseY = Input.GetAxis("Mouse Y");

            // Checked before GetMouseButton, which is already false on the release frame, so no
            // move happens on that frame and the next drag needs a fresh press on the target.
            if (Input.GetMouseButtonUp(0))
            {
                needOP = false;
            }

            if (Input.GetMouseButton(0))
            {
                var l = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.left), Vector3.up)).normalized;
                var f = (Vector3.ProjectOnPlane(looker.transform.TransformDirection(Vector3.forward), Vector3.up)).normalized;
                var up = (Vector3.up).normalized;

                // Three planes through the target: a horizontal ground plane, one facing the
                // camera's flattened forward direction and one facing the camera's right
                // direction.
                var groundNormal = Vector3.up;
                var rightDir = looker.transform.TransformDirection(Vector3.right);
                var forwardDir = Vector3.Cross(Vector3.up, looker.transform.TransformDirection(Vector3.right));

                Debug.Log("for move change!");

                var forwardPlane = new Plane(forwardDir, targetTransform.position);
                var groundPlane = new Plane(groundNormal, targetTransform.position);
                var rightPlane = new Plane(rightDir, targetTransform.position);

                // The grab offset is added here so the ray passes through the target's original
                // grab point.
                var ray = looker.ScreenPointToRay(Input.mousePosition + uioffset);

                var hitForward = raycast_plane(ray, forwardPlane);
                var hitGround = raycast_plane(ray, groundPlane);
                var hitRight = raycast_plane(ray, rightPlane);

                Vector3? posX = null;
                Vector3? posY = null;
                Vector3? posZ = null;

                if (hitGround.HasValue)
                {
                    // X move keeps the ground hit but slides it along camera forward back onto the
                    // forward plane, leaving only sideways motion; starting 10 units back keeps
                    // the plane in front of the ray when the hit lies up to 10 units beyond it.
                    posX = raycast_plane(new Ray(hitGround.Value - forwardDir * 10f, forwardDir), forwardPlane);
                }
                if (hitForward.HasValue)
                {
                    // Y move takes the hit on the camera-facing vertical plane and removes its
                    // sideways part by sliding along camera right onto the right plane, leaving
                    // vertical motion.
                    posY = raycast_plane(new Ray(hitForward.Value - rightDir * 10f, rightDir), rightPlane);
                }
                if (hitGround.HasValue)
                {
                    // Z move slides the ground hit along camera right onto the right plane,
                    // removing sideways motion and keeping motion toward or away from the camera.
                    posZ = raycast_plane(new Ray(hitGround.Value - rightDir * 10f, rightDir), rightPlane);
                }

                // Each move applies only while the gate is open and its projection hit; since one
                // flag is set, one branch runs per frame.
                if (needOP && selected_mov_x && posX.HasValue)
                {
                    targetTransform.position = posX.Value;
                }
                if (needOP && selected_mov_z && posZ.HasValue)
                {
                    targetTransform.position = posZ.Value;
                }
                if (needOP && selected_mov_y && posY.HasValue)
                {
                    targetTransform.position = posY.Value;
                }
                if (needOP && selected_mov_xz && hitGround.HasValue)
                {
                    targetTransform.position = hitGround.Value;
                }
                if (needOP && selected_rot_xz)
                {
                    // Turns about world up by the horizontal mouse delta for this frame, one
                    // degree per unit, negated so moving the mouse right turns the other way.
                    targetTransform.Rotate(Vector3.up, -mouseX * 1f);
                }

                // Repositions the panel again so it matches the target after this frame's move.
                Vector2 newScreenPos = looker.WorldToScreenPoint(targetTransform.position);
                newScreenPos.x += 100f;
                SetUIPosition(newScreenPos);
            }

        }


        public void SetUIData(Transform target,Camera looker)
        {
            targetTransform = target;
            this.looker = looker;
        }

        public void Close()
        {
            GameObject.Destroy(gameObject);
        }


        /// <summary>
        /// Sets the anchored position of the content panel, so the pixel values land where the
        /// panel's anchors place them.
        /// </summary>
        public void SetUIPosition(Vector2 pos)
        {
            contentPanel.GetComponent<RectTransform>().anchoredPosition = pos;
        }

    }
}
