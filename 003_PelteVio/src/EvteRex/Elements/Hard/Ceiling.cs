/*
 * Ceiling is a flat slab given by a closed polygon and a thickness. Its mesh is a prism whose
 * upper face lies on Shape and whose lower face lies Thickness below it, and the finished mesh is
 * then shifted 0.001 along y.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public class Ceiling : HardElement
    {
        /// <summary>
        /// This constructor sets no Label of its own, so Label keeps what the base constructors
        /// set. The two constructors below set it to "Ceiling".
        /// </summary>
        public Ceiling()
            : base()
        {

        }
        public Ceiling(Polygon3d shape)
            : this()
        {

            this.Label = "Ceiling";
            this.Shape = shape;

        }

        public Ceiling(params Point3d[] points)
            : this()
        {

            this.Label = "Ceiling";
            this.Shape = new Polygon3d(points);

        }

        /// <summary>
        /// 闭环(Polygon)
        /// </summary>
        public Polygon3d Shape
        {
            get { return this.GetValue<Polygon3d>(); }
            set { this.SetValue(value); }
        }


        public double Thickness
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }



        /// <summary>
        /// Shape is first offset by down * Thickness and then extruded by up * Thickness, so the
        /// prism ends back on Shape. For example, a Shape at height 2.8 with Thickness 0.1 gives
        /// faces at 2.7 and 2.8, and the final offset moves them to 2.701 and 2.801.
        /// </summary>
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            //顶面
            var shapeTop = Polygon3dToolkit.CreateOffset(
                             this.Shape, Vector3d.down * Thickness
                    );
          var vtop=  Vector3d.up * this.Thickness;
                var polys = new PolygonGeometry3d();
            var pri = new Prism(shapeTop,vtop);
            foreach (var p in pri.CreateAllFaces_DoubleSurface ())
	        {
                polys.AddPolygonFace(p);
		        
	        }

            return  GeometryToolkit.CreateOffset(polys,new Vector3d (0,0.001,0));
        }

    }
}
