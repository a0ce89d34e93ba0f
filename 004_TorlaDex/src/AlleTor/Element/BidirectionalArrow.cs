using UnityEngine;

namespace AlleTor.Element
{
    //双向箭头
    class BidirectionalArrow
    {
    }
}
