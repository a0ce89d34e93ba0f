/*
 * Serializable window state none, open or close; same values as DoorState.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum WindowState
    {
        none,

        open,

        close
    }
}
