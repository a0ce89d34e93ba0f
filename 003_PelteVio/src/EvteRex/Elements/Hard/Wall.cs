/*
 * Abstract base for wall elements that labels them "Wall" and requires every subclass to provide
 * its WallShape.
 */
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;

namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 墙体
    /// </summary>
    [Serializable]
    public abstract class Wall : HardElement
    {

        public Wall() {
            Label = "Wall";
        }


        public abstract WallShape GetShape();
    }
}
