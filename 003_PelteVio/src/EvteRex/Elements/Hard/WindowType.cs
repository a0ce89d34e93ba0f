/*
 * Serializable window kind: none, custom, and three default window styles.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum WindowType
    {
        none,

        custom,

        default_window,

        default_baywindow,

        default_frenchwindow

    }
}
