/*
 * Serializable three-way UV mode: Repeat, Stretching or Tile, valued 0 to 2.
 */
using System;

namespace EvteRex
{
    [Serializable]
    public enum UVMODEL
    {
        Repeat,
        Stretching,
        Tile
    }
}
