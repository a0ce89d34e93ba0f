/*
 * Serializable value type that pairs a label with descriptive text, each property wrapping a
 * private field.
 */
using System;

namespace EvteRex
{
    [Serializable]
    public struct Gadget
    {
        private string label;
        private string about;

        public string Label { get => label; set => label = value; }
        public string About { get => about; set => about = value; }
    }
}
