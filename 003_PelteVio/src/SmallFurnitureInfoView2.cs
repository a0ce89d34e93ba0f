using UnityEngine;

/// <summary>
/// (missing from the tree; written from its callers) The mall panel's small furniture info view; MallListPanel2
/// only holds a reference to it.
/// </summary>
public class SmallFurnitureInfoView2 : MonoBehaviour
{
}
