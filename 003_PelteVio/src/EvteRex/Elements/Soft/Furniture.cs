/*
 * A soft element that holds its name, position, rotation, scale, mesh path and material as plain
 * public fields, not stored properties.
 */
using System;
using RaltaRel.Common;
namespace EvteRex.Elements.Soft
{
    [Serializable]
    public class Furniture:SoftElement
    {
        public string name;
        public Vector3d position;
        public Vector4d rotate;
        public Vector3d scale;
        public string plyMeshPath;
        public string luxrenderMTL;
        public Furniture()
        {
        }
    }
}
