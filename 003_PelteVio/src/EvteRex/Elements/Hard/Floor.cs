/*
 * A floor is a closed polygon with a thickness and a texture type. GetBodyShape gives the physical
 * slab as a prism of full Thickness rising from Shape. GetMeshGeometry3d ignores Thickness and
 * draws only a very thin prism, so a change to Thickness changes the body but not the mesh.
 */
using System;
using System.Xml.Serialization;
using RaltaRel.Common;
using RaltaRel.Geometry;
using Newtonsoft.Json;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public class Floor : HardElement
    {
        public Floor() : base()
        {

        }
        public Floor(Polygon3d shape)
            : this()
        {

            this.Label = "Floor";
            this.Shape = shape;

        }

        public Floor(params Point3d[] points)
            : this()
        {

            this.Label = "Floor";
            this.Shape = new Polygon3d(points);

        }



        public FloorTextureType FloorTextureType
        {
            get { return this.GetValue<FloorTextureType>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// 底面(仅计算3d空间中的物理厚度和物理边界,不包含类似贴图反光度等从家装层面的算法). 外墙和它们面的顶点顺序应为逆时针方向且转折处为90度角
        /// </summary>
        public Polygon3d Shape
        {
            get { return this.GetValue<Polygon3d>(); }
            set { this.SetValue(value); }
        }

        /// <summary>
        /// 地面厚度 
        /// </summary>
        public double Thickness
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }



        /// <summary>
        /// Extrudes Shape upward by Thickness. For example, a Shape at 0 with Thickness 0.15 gives
        /// a body from 0 to 0.15.
        /// </summary>
        public Prism GetBodyShape()
        {

            return new Prism(this.Shape, Vector3d.up * this.Thickness);
        }



        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            var geometryTo3d = new PolygonGeometry3d();

            // The height is the float literal 0.001F, widened to double, so it is close to 0.001
            // but not exactly 0.001. Thickness plays no part here.
            var pri = new Prism(this.Shape, Vector3d.up * 0.001F);
            foreach (var f in pri.CreateAllFaces_DoubleSurface())
            {
                geometryTo3d.AddPolygonFace(f);

            }

            return geometryTo3d;


        }



    }


}
