using UnityEngine;

namespace AlleTor
{
    //相当于双向箭头
    class GizmoRotate
    {

    }
}
