// Stand-in for MaterialUI's VectorImage (the MaterialUI plugin): a text graphic that shows one glyph of an
// icon font. Callers set its colour; nothing is drawn.
using UnityEngine.UI;

namespace MaterialUI
{
    public class VectorImage : Text
    {
    }
}
