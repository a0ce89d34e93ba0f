/*
 * An IElement that returns a WallHole, with thickness optional and defaulting to null.
 */
using RaltaRel.Common;
using EvteRex.Elements.Hard;

namespace EvteRex.Interface
{
    public interface IWallHoleElement:IElement
    {
        WallHole GetHole_Wall(double? thickness = null);
    }
}
