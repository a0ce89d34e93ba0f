/*
 * Describes a window as an opening between a Left and a Right point, raised by Height. Thickness,
 * direction, state, type and model URL sit in the base property store. GetHole_Wall turns the
 * opening into a rectangular polygon wrapped in a WallHole, which SampleHouseDocumentToolkit
 * collects per wall for cutting. GetMeshGeometry3d uses the same hole to list the window's
 * surrounding faces.
 */
using System;
using System.Collections.Generic;
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Interface;
namespace EvteRex.Elements.Hard

{
    [Serializable]
    public class Window:HardElement,IElement, IWallHoleElement
    {
        
        public Window()
        {
            this.Label = "Window";
        }
        /// <summary>
        /// Width is taken once from the distance between the two points; later changes to Left or
        /// Right leave it unchanged. Thickness and Direction are not set here.
        /// </summary>
        public Window(Point3d left, Point3d right, double height = 1)
        {
            this.Label = "Window";
            this.Left = left;
            this.Right = right;
            this.Height = height;
            this.Width = Point3d.DistanceOf(left, right);
        }
        #region 属性
        public URL WindowModelUrl
        {
            get { return this.GetValue<URL>(); }
            set { this.SetValue(value); }
        }
        public bool IsOpenToLeft
        {
            get { return this.GetValue<bool>(); }
            set { this.SetValue(value); }
        }
        public WindowState WindowState
        {
            get { return this.GetValue<WindowState>(); }
            set { this.SetValue((WindowState)value); }
        }
        public WindowType WindowType
        {
            get { return this.GetValue<WindowType>(); }
            set { this.SetValue((WindowType)value); }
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
        public double Width
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }
        public double Height
        {
            get { return this.GetValue<double>(); }
            set { this.SetValue(value); }
        }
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
        #endregion

        /// <summary>
        /// 此处返回窗户洞的面，近似看作一个多边形面
        /// </summary>
        /// <returns></returns>
        public WallHole GetHole_Wall(double? thickness=null)
        {
            // A null thickness falls back to this window's Thickness, so a caller can ask for a
            // deeper cutting hole without changing the window.
            if (thickness==null)
            {
                thickness = this.Thickness;
            }
            // Height is added along Vector3d.up to both bottom points, so the opening stays
            // vertical whatever the window's Direction is.
            Polygon3d hole_Window = new Polygon3d(new Point3d[]{
                this.Left,//左下
                this.Right,//右下
                this.Right+Vector3d.up*this.Height, //右上
                this.Left+Vector3d.up*this.Height,//左上
                });
            return new WallHole(hole_Window, thickness.Value);
        }
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            // Uses the window's own Thickness; the mesh is the list of faces returned by
            // WallHole.GetAllAround.
            WallHole wh = this.GetHole_Wall();
            PolygonGeometry3d pg3d = new PolygonGeometry3d();
            pg3d.ListPolygon3d.AddRange(wh.GetAllAround());
            return pg3d;
        }
    }
}
