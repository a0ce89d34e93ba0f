/*
 * Same neighbour tracking as the left-button rule, but driven by the right pointer and run every
 * frame. When exactly one new neighbour appears, it looks for the facing surfaces of the two
 * boxes. It casts a ray along the line through both positions against each collider, draws the
 * normals it gets, and logs the angle between the target's normal and the reversed normal of the
 * neighbour. If either normal is missing, that pass is skipped. Pointer-up clears isPointerDowning
 * so the loop stops. Both handlers return early unless CanMove and CanRotate are both true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using NorreVia;
using UnityEngine;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    public class Rule_MoveOnGround_autorotating_near : Rule<Target_UnityBoxCollider>
    {
        private bool isPointerDowning;
        private Coroutine coroutine;

        List<Target_UnityBoxCollider> sime_others = new List<Target_UnityBoxCollider>();
        public Rule_MoveOnGround_autorotating_near(Target_UnityBoxCollider target) : base(target)
        {
            target.OnRightPointerDownEvent += Target_OnPointerDownEvent;
            target.OnRightPointerUpEvent += Target_OnPointerUpEvent;

        }

        System.Collections.IEnumerator Task()
        {
            while (isPointerDowning)
            {
                // Waits one frame per pass instead of a fixed interval.
                yield return null;

                var colliders = Physics.OverlapBox(target.transform.TransformPoint(target.m_boxCollider.center), Vector3.Scale(target.m_boxCollider.size / 2, target.transform.lossyScale) + new Vector3(0.2f, 0.2f, 0.2f), target.transform.rotation);
                var newothers = new List<Target_UnityBoxCollider>();
                var oldothers = new List<Target_UnityBoxCollider>();
                foreach (var v in colliders)
                {
                    var another = v.GetComponent<Target_UnityBoxCollider>();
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

                sime_others.Clear();
                sime_others.AddRange(newothers);
                sime_others.AddRange(oldothers);

                if (newothers.Count == 1)
                {
                    // newothers is added to sime_others first, and here it holds exactly one item.
                    // So sime_others[0] is that single new neighbour.
                    var other = sime_others[0];
                    var wo = target.transform;
                    var ni = other.transform;

                    var wo_op = wo.position;
                    var ni_op = ni.position;

                    // Vectors between the two positions. Each points from one target to the other.
                    var wo_ov = ni_op - wo_op;
                    var ni_ov = wo_op - ni_op;

                    // Each ray starts 300 units behind its own target, on the side away from the
                    // other, raised 0.2 in y. It points at the other target, so it passes through
                    // its own target before reaching the other one.
                    var wo_kan_ni = new Ray(wo_op - (wo_ov.normalized * 300 ) + new Vector3(0, 0.2f, 0), wo_ov);
                    var ni_kan_wo = new Ray(ni_op - (ni_ov.normalized * 300 ) + new Vector3(0, 0.2f, 0), ni_ov);

                    // Debug aid only. It draws a unit-length segment 30 units behind the target
                    // toward the neighbour.
                    Debug.DrawRay(wo_op - (wo_ov.normalized * 30), wo_ov.normalized);

                    // The rays are paired crosswise. The ray that starts beyond the neighbour is
                    // tested against the target's collider, so it comes in from the neighbour's
                    // side, and the other ray does the reverse. The 1000 distance covers the
                    // 300-unit back-off.
                    Nullable<Vector3> vect_ni_kan_wo =  target.m_boxCollider.GetNormalOnPoint(ni_kan_wo, 1000f);
                    Nullable<Vector3> vect_wo_kan_ni =  sime_others[0].m_boxCollider.GetNormalOnPoint(wo_kan_ni, 1000f);

                    if (vect_ni_kan_wo.HasValue)
                    {
                        Debug.DrawRay(wo.position, vect_ni_kan_wo.Value.normalized * 10, Color.red);
                    }
                    else
                    {
                        Debug.Log("找不到 vect_ni_kan_wo");
                    }

                    if (vect_wo_kan_ni.HasValue)
                    {
                        Debug.DrawRay(ni.position, vect_wo_kan_ni.Value.normalized * 10, Color.red);
                    }
                    else
                    {
                        Debug.Log("找不到 vect_wo_kan_ni");
                    }

                    // Skips to the next frame when either normal is missing. On later passes this
                    // neighbour counts as already seen, so it is not measured again until it
                    // leaves the overlap box and comes back.
                    if (!vect_ni_kan_wo.HasValue || !vect_wo_kan_ni.HasValue)
                    {
                        continue;
                    }

                    // Reversing the neighbour's normal makes faces that point straight at each
                    // other read as 0 degrees. Example: target normal (1,0,0) and neighbour normal
                    // (-1,0,0) give 0; a neighbour normal of (0,0,-1) gives 90.
                    var agle = Vector3.Angle(vect_ni_kan_wo.Value, vect_wo_kan_ni.Value * -1);

                    // Rotation that turns the target's face normal onto the reversed neighbour
                    // normal, also read as Euler angles.
                    var totf = Quaternion.FromToRotation(vect_ni_kan_wo.Value, vect_wo_kan_ni.Value * -1);
                    var ttofv = totf.eulerAngles;

                    Debug.Log("agle="+agle);

                    if (agle > 0)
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
            coroutine = target.StartCoroutine(Task());
        }
    }
}
