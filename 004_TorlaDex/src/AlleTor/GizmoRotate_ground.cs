/*
 * Declares a rotation gizmo type whose only data is one bidirectional arrow.
 */
using AlleTor.Element;
using UnityEngine;

namespace AlleTor
{
    class GizmoRotate_ground
    {
        BidirectionalArrow arrow_xz;
    }
}
