/*
 * A door is a rectangular opening between two floor points, Left and Right, rising Height and deep
 * Thickness. GetHole_Wall turns those values into a WallHole, and the door's own mesh is only the
 * side faces of that hole. DoorState, DoorType, DoorModelUrl, the opening flags and Direction are
 * stored but not used by the geometry here.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 门
    /// </summary>
    [Serializable]
    public class Door : HardElement, IElement, IWallHoleElement
    {
        public Door()
            : base()
        {
            this.Label = "Door";

        }
        /// <summary>
        /// Height defaults to 2.00 and Thickness to 0.20 when the caller does not pass them.
        /// </summary>
        public Door(Point3d left, Point3d right, double height = 2.00, double thickness = 0.20)
            : this()
        {
            this.Label = "Door";
            this.Left = left;
            this.Right = right;
            this.Height = height;
            this.Thickness = thickness;
        }



        /// <summary>
        /// 门的状态
        /// </summary>
        public DoorState DoorState
        {
            get { return this.GetValue<DoorState>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// 门类型
        /// </summary>
        public DoorType DoorType
        {
            get { return this.GetValue<DoorType>(); }
            set { this.SetValue(value); }
        }

        public URL DoorModelUrl
        {         //使用 库中的模型    填补  这时候启用  Door.DoorType
            get { return this.GetValue<URL>(); }
            set { this.SetValue(value); }
        }

        public Point3d Left
        {
            get { return this.GetValue<Point3d>(); }
            set { this.SetValue(value); }
        }
        public Point3d Right
        {
            get { return this.GetValue<Point3d>(); }
            set { this.SetValue(value); }
        }




        /// <summary>
        /// Width is computed from the two points on each read and is not stored, so it follows any
        /// change to Left or Right. For example, Left (0,0,0) and Right (0.9,0,0) give 0.9.
        /// </summary>
        public double Width
        {
            get { return Point3d.DistanceOf(this.Left, this.Right); }
        }

        /// <summary>
        /// 默认 门的内外定义 : 从户型外部看到的门 门是左开的 为假 (也就是右开的). 从户型内部看 门是左开的
        /// </summary>
        public bool IsOpenToLeft
        {
            get { return this.GetValue<bool>(); }
            set { this.SetValue(value); }
        }

        public bool IsShaftToLeft
        {
            get { return this.GetValue<bool>(); }
            set { this.SetValue(value); }
        }

        public double Height
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }

        /// <summary>
        /// 门的厚度  默认 0.20 不建议修改
        /// </summary>
        public double Thickness
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }




        public Vector3d Direction
        {
            get { return this.GetValue<Vector3d>(); }
            set { this.SetValue(value); }
        }




        /// <summary>
        /// 转换成洞口 其中组成洞口的RaltaRel.Geometry.Polygon3d对象的正面是朝外的(平常显示的面) 厚度可调整
        /// </summary>
        /// <returns></returns>
        public WallHole GetHole_Wall(double? thickness = null)
        {
            // A null argument means the door's own Thickness is used. Any given value overrides it
            // for this hole only, and the door is not changed.
            if (thickness == null) thickness = this.Thickness;

            // The rectangle runs Left, Right, top right, top left, so its orientation, and with it
            // the normal WallHole offsets along, depends on which point is Left.
            var shape = new Polygon3d(this.Left, this.Right, this.Right + Vector3d.up * this.Height,
                                       this.Left + Vector3d.up * this.Height);
            var hole = new WallHole(shape, thickness.Value);
            return hole;
        }



        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            // A fresh WallHole is built on every call with the door's Thickness. Only its
            // surrounding faces are used, so the front and back openings get no faces.
            var hole = this.GetHole_Wall();

            var geometryTo3d = new PolygonGeometry3d();
            geometryTo3d.ListPolygon3d.AddRange(hole.GetAllAround());
            return geometryTo3d;
        }

    }
}
