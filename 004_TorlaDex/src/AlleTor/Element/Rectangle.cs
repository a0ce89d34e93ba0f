using UnityEngine;

namespace AlleTor.Element
{
    //长方形
    class Rectangle
    {
    }
}
