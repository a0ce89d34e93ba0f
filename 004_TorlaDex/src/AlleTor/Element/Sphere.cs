using UnityEngine;

namespace AlleTor.Element
{
    //球
    class Sphere
    {
    }
}
