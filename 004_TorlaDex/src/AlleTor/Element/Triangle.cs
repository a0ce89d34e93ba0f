using UnityEngine;

namespace AlleTor.Element
{
    //三角形
    class Triangle 
    {
    }
}
