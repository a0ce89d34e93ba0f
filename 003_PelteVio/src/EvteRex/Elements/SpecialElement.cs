/*
 * Abstract base for special elements; its constructor sets the "SpecialElement" label.
 */
using System;
namespace EvteRex.Elements
{
    [Serializable]
    public abstract class SpecialElement:Element
    {
        public SpecialElement()
        {
            this.Label = "SpecialElement";
        }
    }
}
