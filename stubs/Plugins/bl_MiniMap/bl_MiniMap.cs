// Stand-in for bl_MiniMap (the UGUI MiniMap plugin, global namespace): the minimap's settings the callers read and
// write. DefaultHeight is the height of the minimap camera above the player (a lower camera shows less ground, so
// the map zooms in); minHeight and maxHeight are the limits a zoom stays within. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    /// <summary>Height of the minimap camera above its target.</summary>
    public float DefaultHeight = 30f;
    /// <summary>Lowest camera height a zoom goes to.</summary>
    public float minHeight = 5f;
    /// <summary>Highest camera height a zoom goes to.</summary>
    public float maxHeight = 100f;
}
