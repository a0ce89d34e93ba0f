/*
 * Lets a selected target be dragged across whatever surface lies under the mouse, alongside a
 * runtime transform gizmo on the main camera. The constructor makes sure a gizmo exists and
 * subscribes to left pointer and selection events. Selecting a movable target hands its transform
 * to the gizmo, and deselecting clears it. Pointer-down on an enabled, selected, movable target
 * starts StartDrag, and pointer-up stops it. StartDrag casts from the camera every 0.03 s and
 * moves the target onto the nearest surface hit that does not belong to the target itself. It
 * skips any tick where the gizmo is already transforming.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using NorreVia;
using RuntimeGizmos;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    public class Rule_MoveOnGround_default : Rule<Target_UnityBoxCollider>
    {
        bool isPointerDowning;
        /// <summary>
        /// Handle of the latest drag coroutine. Pointer-up stops only this one, so an earlier drag
        /// still running is not stopped.
        /// </summary>
        Coroutine draging;
        public Rule_MoveOnGround_default(Target_UnityBoxCollider target) : base(target)
        {
            InitTransformGizmo();

            target.OnLeftPointerDownEvent += Target_OnPointerDownEvent;
            target.OnLeftPointerUpEvent += Target_OnPointerUpEvent;
            target.OnSelectedEvent += Target_OnSelectedEvent;
            target.OnDeSelectedEvent += Target_OnDeSelectedEvent;

        }

        /// <summary>
        /// Shared by every instance. Each constructor calls InitTransformGizmo, which reuses a
        /// gizmo already on the main camera.
        /// </summary>
        public static TransformGizmo gizmo = null;

        public static void InitTransformGizmo()
        {
            // Camera.main is null when no camera is tagged MainCamera, and then the next line
            // throws.
            var maincamera = Camera.main;
            gizmo = maincamera.GetComponent<TransformGizmo>();
            if (gizmo == null)
            {
                gizmo = maincamera.gameObject.AddComponent<TransformGizmo>();
                // Local space is set only on a newly added gizmo. An existing one keeps its
                // settings.
                gizmo.space = TransformSpace.Local;
            }
        }

        IEnumerator StartDrag()
        {
            var camera = Camera.main;

            // Screen-space gap between the target and the mouse at drag start, added back on every
            // tick so the grab point stays put. Example: target at screen (400,300) and mouse at
            // (410,290) give an x,y offset of (-10,10).
            var offset = camera.WorldToScreenPoint(target.transform.position) - Input.mousePosition;
            // The loop ends when Enable turns false, when no usable hit is found, or when
            // pointer-up stops it.
            while (Enable)
            {
                yield return new WaitForSeconds(0.03f);
                //如果当前选中，并且未按下 移动换丫
                if (target.IsSelected == true)
                { 
                    // Surface dragging pauses while the gizmo handles are in use, so the two do
                    // not fight over the position.
                    if (gizmo.IsTransforming == false)
                    {
                        var ray = camera.ScreenPointToRay(Input.mousePosition + offset);
                        // RaycastAll does not sort its hits, so the nearest one is picked by hand
                        // below. The ray reaches up to 1000 units.
                        var raycasts = Physics.RaycastAll(ray, 1000);
                        if (raycasts.Length >= 0)
                        {
                            RaycastHit? nearHit = null;
                            foreach (var item in raycasts)
                            {
                                // A hit on the target's own transform is skipped here, hits on
                                // its child colliders below.
                                if (item.collider.transform == target.transform)
                                {
                                    continue; //忽略自己
                                }

                                // Becomes true if the target's transform turns up while walking
                                // this collider's transform chain with ForEachParent.
                                var is挨着自己 = false;
                                item.collider.transform.ForEachParent(item2 =>
                                {
                                    if (item2 == target.transform)
                                    {
                                        is挨着自己 = true;
                                    }
                                });
                                if (is挨着自己)
                                {
                                    continue;
                                }
                                // The first usable hit seeds the search, and later hits replace it
                                // only when closer. Closeness is the distance from the hit point
                                // to the camera.
                                if (nearHit == null)
                                {
                                    nearHit = item;
                                }
                                if (Vector3.Distance(item.point, camera.transform.position) < Vector3.Distance(nearHit.Value.point, camera.transform.position))
                                {
                                    nearHit = item;
                                }
                            }

                            if (nearHit != null)
                            {
                                // Puts the target's pivot on the hit point, lifted 0.0001 along
                                // the surface normal.
                                target.transform.position = nearHit.Value.point + nearHit.Value.normal * 0.0001f;
                            }
                            else
                            {
                                // With no usable hit the drag ends for good. A new drag starts
                                // only on the next pointer-down or StartDragImmediate.
                                yield break;
                            }
                        }
                    }
                    
                }
            }
        }

        private void Target_OnDeSelectedEvent(object sender, EventArgs e)
        {
            gizmo.Target = null;
        }

        void Target_OnSelectedEvent(object sender, EventArgs e)
        {
            if (target.CanMove == true)
            {
                gizmo.Target = target.transform;
            }
        }

        /// <summary>
        /// Starts a drag without the Enable, selection and CanMove checks of pointer-down. Inside
        /// the loop, Enable and IsSelected still gate each tick.
        /// </summary>
        public void StartDragImmediate()
        {
            draging = target.StartCoroutine(StartDrag());
        }

        void Target_OnPointerDownEvent(object sender, EventArgs e)
        {
            if (Enable == false)
            {
                return;
            }

            if (target.IsSelected == false)
            {
                return;
            }

            if (target.CanMove == false)
            {
                return;
            }

            // Starts a drag only after the Enable, IsSelected and CanMove checks above have all
            // passed.
            draging = target.StartCoroutine(StartDrag());
            Debuger.Log("鼠标按下");
        }

        void Target_OnPointerUpEvent(object sender, EventArgs e)
        {
            // draging stays null until the first drag starts. Releasing before any drag reaches
            // this check with nothing to stop.
            if (draging != null)
            {
                target.StopCoroutine(draging);
            }

            Debuger.Log("鼠标抬起");
        }
    }
}
