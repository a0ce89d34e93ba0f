using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelteVio.UI
{
    /// <summary>
    /// (missing from the tree; written from its callers) The chosen look of a button or catalogue row: a click
    /// paints its images in clickColor_negative; clickColor_positive is their colour when not chosen, which the
    /// owner paints back when another button or row is chosen.
    /// </summary>
    public class ChangeColorEffect : MonoBehaviour, IPointerClickHandler
    {
        public Color clickColor_positive = Color.white;
        public Color clickColor_negative = Color.gray;
        public Graphic[] images = new Graphic[0];

        public void OnPointerClick(PointerEventData eventData)
        {
            foreach (Graphic image in images)
            {
                if (image != null)
                {
                    image.color = clickColor_negative;
                }
            }
        }
    }
}
