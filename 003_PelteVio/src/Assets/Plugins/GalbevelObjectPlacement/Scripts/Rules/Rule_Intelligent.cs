using System;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using UnityEngine;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    /// <summary>
    /// Intelligent placement of an item the user adds: a selected item is dragged over the surfaces under the
    /// pointer (Rule_MoveOnGround_default, which this rule gives the target), and whenever it has moved it is
    /// set down so that it stands on the ground and against walls rather than in them: a wall that its box
    /// reaches into, seen along the four level directions from the box centre, pushes it back out to the
    /// wall face, and the bottom of its box is put on the first surface below the centre.
    /// </summary>
    public class Rule_Intelligent : Rule<Target_UnityBoxCollider>
    {
        static readonly Vector3[] levelDirections = { Vector3.right, Vector3.left, Vector3.forward, Vector3.back };
        Vector3 lastPosition;

        public Rule_Intelligent(Target_UnityBoxCollider target) : base(target)
        {
            target.AddRule(new Rule_MoveOnGround_default(target));
            lastPosition = target.transform.position;
            target.OnUpdateEvent += Target_OnUpdateEvent;
        }

        private void Target_OnUpdateEvent(object sender, EventArgs e)
        {
            if (target.transform.position == lastPosition) return;
            if (Enable && target.IsSelected && target.CanMove) SetDown();
            lastPosition = target.transform.position;
        }

        /// <summary>Pushes the item out of the walls its box reaches into, then rests its box on the surface below.</summary>
        public void SetDown()
        {
            Bounds box = target.m_boxCollider.bounds;
            foreach (var dir in levelDirections)
            {
                float reach = Mathf.Abs(Vector3.Dot(box.extents, dir));
                RaycastHit? wall = Nearest(new Ray(box.center, dir), reach);
                if (wall != null)
                {
                    target.transform.position -= dir * (reach - wall.Value.distance);
                    box = target.m_boxCollider.bounds;
                }
            }
            RaycastHit? ground = Nearest(new Ray(box.center, Vector3.down), float.PositiveInfinity);
            if (ground != null)
            {
                target.transform.position += Vector3.up * (ground.Value.point.y - box.min.y);
            }
        }

        /// <summary>The nearest hit within maxDistance on anything but the item itself and its children.</summary>
        RaycastHit? Nearest(Ray ray, float maxDistance)
        {
            RaycastHit? near = null;
            foreach (var hit in Physics.RaycastAll(ray, maxDistance))
            {
                if (hit.transform == target.transform || hit.transform.IsChildOf(target.transform)) continue;
                if (near == null || hit.distance < near.Value.distance) near = hit;
            }
            return near;
        }
    }
}
