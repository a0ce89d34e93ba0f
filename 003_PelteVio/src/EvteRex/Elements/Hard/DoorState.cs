/*
 * Serializable door state: none, open or close, valued 0 to 2.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum DoorState
    {
        none,

        open,

        close
    }
}
