using System;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using RuntimeGizmos;
using UnityEngine;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    /// <summary>
    /// Line alignment of the selected item: when it is selected, and each time a gizmo turn of it ends, an item
    /// standing by a wall (a wall face within snapDistance of its box, seen along the four level directions
    /// from the box centre) whose sides are within snapAngle degrees of the wall line is turned about the
    /// vertical so that its sides run along that line.
    /// </summary>
    public class Role_Selected_linealignment : Rule<Target_UnityBoxCollider>
    {
        public static float snapAngle = 10f;
        public static float snapDistance = 0.3f;
        static readonly Vector3[] levelDirections = { Vector3.right, Vector3.left, Vector3.forward, Vector3.back };
        bool wasTransforming;

        public Role_Selected_linealignment(Target_UnityBoxCollider target) : base(target)
        {
            target.OnSelectedEvent += (s, e) => Align();
            target.OnUpdateEvent += Target_OnUpdateEvent;
        }

        private void Target_OnUpdateEvent(object sender, EventArgs e)
        {
            var gizmo = TransformGizmo.instense;
            bool transforming = gizmo != null && gizmo.IsTransforming && gizmo.Target == target.transform;
            if (wasTransforming && !transforming) Align();
            wasTransforming = transforming;
        }

        /// <summary>Turns the item to the line of the nearest wall beside it; true when it was turned.</summary>
        public bool Align()
        {
            if (!Enable || !target.IsSelected || !target.CanRotate) return false;
            Bounds box = target.m_boxCollider.bounds;
            RaycastHit? wall = null;
            foreach (var dir in levelDirections)
            {
                float reach = Mathf.Abs(Vector3.Dot(box.extents, dir)) + snapDistance;
                foreach (var hit in Physics.RaycastAll(new Ray(box.center, dir), reach))
                {
                    if (hit.transform.IsChildOf(target.transform) || Mathf.Abs(hit.normal.y) > 0.5f) continue;
                    if (wall == null || hit.distance < wall.Value.distance) wall = hit;
                }
            }
            if (wall == null) return false;

            // The item's forward against the wall normal, folded to the nearest quarter turn: the angle it is
            // off the wall line.
            Vector3 forward = Vector3.ProjectOnPlane(target.transform.forward, Vector3.up);
            Vector3 normal = Vector3.ProjectOnPlane(wall.Value.normal, Vector3.up);
            float off = Vector3.SignedAngle(normal, forward, Vector3.up);
            off -= 90f * Mathf.Round(off / 90f);
            if (Mathf.Abs(off) > snapAngle || Mathf.Abs(off) < 0.001f) return false;
            target.transform.rotation = Quaternion.AngleAxis(-off, Vector3.up) * target.transform.rotation;
            return true;
        }
    }
}
