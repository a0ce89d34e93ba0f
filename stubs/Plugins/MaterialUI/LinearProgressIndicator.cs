// Stand-in for MaterialUI's LinearProgressIndicator (the MaterialUI plugin): the bar-shaped progress component.
// Its callers only hold a reference to it; nothing is drawn.
using UnityEngine;

namespace MaterialUI
{
    public class LinearProgressIndicator : MonoBehaviour
    {
    }
}
