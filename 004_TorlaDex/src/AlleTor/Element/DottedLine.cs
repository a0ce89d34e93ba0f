using UnityEngine;

namespace AlleTor.Element
{
    //虚线
    class DottedLine
    {
    }
}
