using UnityEngine;

namespace AlleTor.Element
{
    //圆
    class Circle
    {
        Vector3 normal;//法线
        Vector3 position;//位置
        /// <summary>
        /// Radius of the circle centred at position in the plane given by normal.
        /// </summary>
        float r;//半径
    }
}
