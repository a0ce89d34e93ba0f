/*
 * Hole is the abstract base for openings. WallHole turns a flat polygon and a depth into a prism
 * centred on that polygon. Doors use it to produce both their hole and their mesh. Its mesh
 * methods differ only in whether the prism's two end faces are included.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 抽象类  父类为(HardElement):(Element):(RaltaRel.Common.BindableBase):(object)
    /// </summary>
    [Serializable]
    public abstract class Hole : HardElement
    {

        public Hole()
            : base()
        {
            this.Label = "Hole";

        }
    }

    /// <summary>
    /// 墙上的洞口  父类为(Hole):(HardElement):(Element):(RaltaRel.Common.BindableBase):(object)
    /// </summary>
    [Serializable]
    public class WallHole : Hole
    {
        /// <summary>
        /// This constructor keeps the Label "Hole" set by Hole. Only the shape constructor below
        /// sets "Hole_Wall".
        /// </summary>
        public WallHole()
            : base()
        {

        }
        public WallHole(Polygon3d shape,double thickness)
            : this()
        {
            this.Label = "Hole_Wall";

            // The two end polygons are copies of shape moved half the thickness back and forward
            // along its unit normal, so the hole is centred on the original plane. For example,
            // thickness 0.2 puts them at -0.1 and +0.1.
            this.HoleShape = new Prism(Polygon3dToolkit.CreateOffset(shape, shape.Normal.normalized * (-thickness / 2)),
                                      Polygon3dToolkit.CreateOffset(shape, shape.Normal.normalized * (thickness / 2)));
            // HoleShape is built only in this constructor, so setting Thickness later does not
            // resize the prism.
            this.Thickness = thickness;
        }
   

        /// <summary>
        /// 洞口的形状(长方体) 不包含底面 
        /// </summary>
        public Prism HoleShape
        {
            get { return this.GetValue<Prism>(); }
            set { this.SetValue(value); }
        }


        /// <summary>
        /// 洞口的深度  洞口的厚度建议与墙相近 并且不建议改动
        /// </summary>
        public double Thickness
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }


      /// <summary>
      /// 获得
      /// </summary>
      /// <returns></returns>
        public Polygon3d[] GetAllAround()
        {
            // Returns the same faces as GetMeshGeometry3d, but as an array and not wrapped in a
            // PolygonGeometry3d.
            return this.HoleShape.CreateAllAroundFaces_DoubleSurface();
        }

        /// <summary>
        /// Unlike GetMeshGeometry3d, this also includes the prism's two end faces.
        /// </summary>
        public PolygonGeometry3d GetMeshGeometry3d_AllFace()
        {
            var geometryTo3d = new PolygonGeometry3d();
            geometryTo3d.ListPolygon3d.AddRange(this.HoleShape.CreateAllFaces_DoubleSurface());
            return geometryTo3d;
        }
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            var geometryTo3d = new PolygonGeometry3d();
            geometryTo3d.ListPolygon3d.AddRange(this.HoleShape.CreateAllAroundFaces_DoubleSurface ());
            return geometryTo3d ;
        }

  


    }


  
}
