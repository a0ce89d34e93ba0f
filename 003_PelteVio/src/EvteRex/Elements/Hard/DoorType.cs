/*
 * Serializable door kind: none, custom, or one of four default door styles.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum DoorType
    {
        none,

        custom,

        default_door,

        default_singledoor,

        default_doubledoor,

        default_slidingdoor

    }
}
