/*
 * Serializable pillar kind: none, custom, or circular or square default, 0 to 3.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum PillarType
    {
        none,

        custom,

        default_pollar_circular,

        default_pollar_square
    }
}
