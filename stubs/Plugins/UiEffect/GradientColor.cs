// Stand-in for UiEffect's GradientColor (the UiEffect plugin): a mesh effect that shades a UI graphic from a top
// colour to a bottom colour. Callers set the two colours and re-enable it to apply them; nothing is drawn here.
using UnityEngine;
using UnityEngine.UI;

namespace UiEffect
{
    public class GradientColor : BaseMeshEffect
    {
        public Color colorTop;
        public Color colorBottom;
    }
}
