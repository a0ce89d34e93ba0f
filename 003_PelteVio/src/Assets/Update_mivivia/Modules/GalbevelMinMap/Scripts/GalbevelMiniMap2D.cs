using UnityEngine;

namespace Assets.Update_mivivia.Modules.GalbevelMinMap.Scripts
{
    /// <summary>
    /// The design screen's 2D minimap (missing from the tree; written from its callers): the one shown registers
    /// itself as instence when it wakes, so that the effect-image sidebar leaves it room while it is active.
    /// </summary>
    public class GalbevelMiniMap2D : MonoBehaviour
    {
        public static GalbevelMiniMap2D instence;

        void Awake()
        {
            instence = this;
        }
    }
}
