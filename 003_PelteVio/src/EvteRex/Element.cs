/*
 * Base class for house elements. Every property value is stored and read through the BindableBase
 * GetValue/SetValue pair. RootDocument links the element back to the SampleHouseDocument that
 * holds it. XML and JSON output skip that link, so the document sets it in Add and again after
 * loading. The SetMaterial_* and SetTransform* helpers each change one part of Material or
 * Transform by reading the whole value, editing it and assigning it back.
 */
using RaltaRel.Common;
using EvteRex.Interface;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace EvteRex
{
    [Serializable]
    public class Element : BindableBase, IElement
    {
        [XmlIgnore]
        [JsonIgnore]
        public SampleHouseDocument RootDocument { get { return this.GetValue<SampleHouseDocument>(); } set { this.SetValue(value); } }





        public Element()
        {
            this.Label = "Element";
        }
        #region

        /// <summary>
        /// Label and About carry JsonIgnore but not XmlIgnore, so only XML output includes them.
        /// </summary>
        [JsonIgnore]
        public string Label { get { return this.GetValue<string>(); } set { this.SetValue(value); } }

        [JsonIgnore]
        public string About { get { return this.GetValue<string>(); } set { this.SetValue(value); } }


        public Material Material { get { return this.GetValue<Material>(); } set { this.SetValue(value); } }


        public Transform3d Transform { get { return this.GetValue<Transform3d>(); } set { this.SetValue(value); } }



   
        /// <summary>
        /// Reads Material, replaces only DiffuseMap and assigns the whole value back, so the edit
        /// goes through the setter. If Material is a value type, leaving out the last assignment
        /// would change only the local copy. The other five helpers follow the same read, edit and
        /// write back order.
        /// </summary>
        public void SetMaterial_DiffusMapUrl(URL value)
        {
            var m = this.Material;
            m.DiffuseMap = value;
            this.Material = m;
        }

        public void SetMaterial_BumpMapUrl(URL value)
        {
            var m = this.Material;
            m.BumpMap = value;
            this.Material = m;


        }

        public void SetMaterial_NormalMapUrl(URL value)
        {
            var m = this.Material;
            m.NormalMap = value;
            this.Material = m;


        }


        public void SetTransformLocalPosition(Vector3d value)
        {
            var m = this.Transform;
            m.localPosition = value;
            this.Transform = m;



        }

        public void SetTransformLocalEulerAngles(EulerAngles value)
        {
            var m = this.Transform;
            m.localEulerAngles = value;
            this.Transform = m;



        }
        public void SetTransformLocalScale(Vector3d value)
        {
            var m = this.Transform;
            m.localScale = value;
            this.Transform = m;



        }



        #endregion







    }
}
