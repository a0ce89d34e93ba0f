using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The favourite star of a card (missing from the tree; written from its callers): it keeps whether the item
    /// is among the user's favourites (isFavor) and shows it in the colour of its image; setFavorState() flips it.
    /// </summary>
    public class FavorStateSetting : MonoBehaviour
    {
        public bool isFavor = false;

        public Color favorColor = Color.red;
        public Color unFavorColor = Color.gray;

        public void setFavorState(bool _isFavor)
        {
            isFavor = _isFavor;
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.color = isFavor ? favorColor : unFavorColor;
            }
        }

        public void setFavorState()
        {
            setFavorState(!isFavor);
        }
    }
}
