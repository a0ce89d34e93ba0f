/*
 * Abstract base that sets the "SoftElement" label, which its subclasses keep because they set none
 * of their own.
 */
using System;
namespace EvteRex.Elements
{
    [Serializable]
    public abstract class SoftElement:Element
    {
        public SoftElement()
        {
            this.Label = "SoftElement";
        }
    }
}
