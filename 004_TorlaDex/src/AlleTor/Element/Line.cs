/*
 * Declares a line shape stored as a start point and an end point.
 */
using UnityEngine;

namespace AlleTor.Element
{
    //线
    class Line
    {
        Vector3 start;
        Vector3 end;
    }
}
