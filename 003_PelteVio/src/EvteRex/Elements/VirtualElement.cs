/*
 * Abstract base for virtual elements; its constructor sets the "VirtualElement" label.
 */
using System;
namespace EvteRex.Elements
{
    [Serializable]
    public abstract class VirtualElement : Element
    {
        public VirtualElement()
        {
            this.Label = "VirtualElement";
        }
    }
}
