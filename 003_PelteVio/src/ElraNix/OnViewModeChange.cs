using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The component that the house-detail and favourites panels require beside them (missing from the tree;
    /// written from its callers, which only require it and call none of its members).
    /// </summary>
    public class OnViewModeChange : MonoBehaviour
    {
    }
}
