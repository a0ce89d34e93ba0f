/*
 * A pillar is a record of height, radius R, rotation, position, type and an optional model URL. It
 * produces no mesh of its own, so none of these values affect the geometry built here.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 柱   父类为(HardElement):(Element):(RaltaRel.Common.BindableBase):(object)
    /// </summary>
    [Serializable]
    public class Pillar : HardElement
    {
        public Pillar()
            : base()
        {
            this.Label = "Pillar";
        }
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// R is read by no code in this class, and neither are Height, Rotate and Position.
        /// </summary>
        public double R//半径
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }

        public double Rotate
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }


        public Point3d Position//位置
        {
            get { return this.GetValue<Point3d>(); }
            set { this.SetValue(value); }
        }

      /// <summary>
        /// 柱类型 
        /// </summary>
        public PillarType PillarType
        {
            get { return this.GetValue<PillarType>(); }
            set { this.SetValue(value); }
        }
      /// <summary>
      /// 使用外部模型
      /// </summary>
        public URL PillarModelUrl
        {
            get { return this.GetValue<URL>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// The result is always an empty PolygonGeometry3d, whatever values the pillar holds.
        /// </summary>
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            //不生成实际的模型
            return new PolygonGeometry3d();
        }
    }
}
