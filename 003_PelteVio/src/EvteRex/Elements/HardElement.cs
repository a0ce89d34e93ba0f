/*
 * Abstract base for hard elements: it sets the label and a default UV setting, and makes each
 * subclass build its own mesh geometry.
 */
using System;
using RaltaRel.Geometry;
namespace EvteRex.Elements
{
    [Serializable]
    public abstract class HardElement : Element
    {
        public HardElement()
        {
            this.Label = "HardElement";
            this.UVSetting = UVSetting.Default;
        }

        public UVSetting UVSetting
        {
            get { return this.GetValue<UVSetting>(); }
            set { this.SetValue(value); }
        }
        public abstract PolygonGeometry3d GetMeshGeometry3d();
    }
}
