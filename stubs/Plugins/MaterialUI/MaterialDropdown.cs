// Stand-in for MaterialUI's MaterialDropdown (the MaterialUI plugin): a drop-down menu of items. Its callers read
// and reset currentlySelected, the index of the item the user chose (-1: none); the menu itself is not drawn.
using UnityEngine;

namespace MaterialUI
{
    public class MaterialDropdown : MonoBehaviour
    {
        public int currentlySelected { get; set; } = -1;
    }
}
