/*
 * Tracks which other box-collider targets lie near the target while the left pointer is held on
 * it. Pointer-down starts a coroutine on the target. Every 0.1 s it runs Physics.OverlapBox with a
 * slightly enlarged copy of the target's box, and sorts the targets it finds into ones not seen on
 * the last pass and ones already seen. It then rebuilds sime_others from both groups. Pointer-up
 * clears isPointerDowning, which ends the loop at its next check. Both handlers do nothing unless
 * CanMove and CanRotate are both true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using NorreVia;
using UnityEngine;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    public class Rule_MoveOnGround_autorotating : Rule<Target_UnityBoxCollider>
    {
        /// <summary>
        /// Loop flag for Task. It is checked only before each wait, so a release during the 0.1 s
        /// wait still lets one more pass run.
        /// </summary>
        private bool isPointerDowning;
        private Coroutine coroutine;

        /// <summary>
        /// Targets found on the previous pass, used to tell new neighbours from known ones. It is
        /// not cleared on pointer-down, so it carries over between presses.
        /// </summary>
        List<Target_UnityBoxCollider> sime_others = new List<Target_UnityBoxCollider>();
        public Rule_MoveOnGround_autorotating(Target_UnityBoxCollider target) : base(target)
        {
            target.OnLeftPointerDownEvent += Target_OnPointerDownEvent;
            target.OnLeftPointerUpEvent += Target_OnPointerUpEvent;

        }

        System.Collections.IEnumerator Task()
        {
            while (isPointerDowning)
            {
                yield return new WaitForSeconds(0.1f);
                // The box is centred on the collider centre in world space and turned with the
                // target. Its half extents are half the collider size scaled by lossyScale, plus
                // 0.2 on each axis. Example: size (1,1,1) at lossyScale (2,2,2) gives half extents
                // (1.2,1.2,1.2), so boxes within about 0.2 world units of the target's faces are
                // caught.
                var colliders = Physics.OverlapBox(target.transform.TransformPoint(target.m_boxCollider.center),  Vector3.Scale(target.m_boxCollider.size / 2, target.transform.lossyScale) + new Vector3(0.2f, 0.2f, 0.2f), target.transform.rotation);
                var newothers = new List<Target_UnityBoxCollider>();
                var oldothers = new List<Target_UnityBoxCollider>();
                foreach (var v in colliders)
                {
                    var another = v.GetComponent<Target_UnityBoxCollider>();
                    // Skips colliders without a Target_UnityBoxCollider and the target's own
                    // collider.
                    if (another != null && another != target)
                    {
                        if (!sime_others.Contains(another))
                        {
                            newothers.Add(another);
                        }
                        else
                        {
                            oldothers.Add(another);
                        }
                    }
                }

                // Newcomers go first, then known targets. Anything no longer overlapping drops out
                // here.
                sime_others.Clear();
                sime_others.AddRange(newothers);
                sime_others.AddRange(oldothers);

                // Acts only when exactly one target newly came close on this pass.
                if (newothers.Count == 1)
                {
                    sime_others.Add(newothers[0]);
                    // Quaternion.Angle gives degrees, so this tests a rotation difference above 1
                    // degree.
                    if (Quaternion.Angle(target.transform.rotation, newothers[0].transform.rotation) > 1)
                    {
                    }
                }
            }
        }

        private void Target_OnPointerUpEvent(object sender, EventArgs e)
        {
            if (target.CanMove == false)
            {
                return;
            }

            if (target.CanRotate == false)
            {
                return;
            }
            isPointerDowning = false;
        }

        private void Target_OnPointerDownEvent(object sender, EventArgs e)
        {
            if (target.CanMove == false)
            {
                return;
            }

            if (target.CanRotate == false)
            {
                return;
            }
            isPointerDowning = true;
            if (Enable == false)
            {
                return;
            }
            // Each accepted press starts a new coroutine on the target and overwrites the stored
            // handle. When Enable is false, the flag is still set but no loop starts.
            coroutine = target.StartCoroutine(Task());
        }
    }
}
