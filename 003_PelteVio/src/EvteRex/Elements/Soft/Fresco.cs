/*
 * An empty soft element type; its label and behaviour come from SoftElement.
 */
using System;
namespace EvteRex.Elements.Soft
{
    [Serializable]
    public class Fresco:SoftElement
    {
        public Fresco()
        {
        }
    }
}
