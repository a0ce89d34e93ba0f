/*
 * Declares an arrow shape whose only data is a normal vector.
 */
using UnityEngine;

namespace AlleTor.Element
{
    //代表一般箭头
    class Arrow
    {
        Vector3 normal;//法线
    }
}
