/*
 * SampleHouseDocument keeps a house's elements in one public list per element type. Add sorts each
 * element into its list by runtime type and sets its RootDocument. Remove takes it out of the
 * first matching list, and both report the change through OnAdd or OnRemove.
 * FallbackDocumentStateProcess undoes a recorded change by running the opposite edit. ReInit_Xml
 * and ReInit_Json restore RootDocument on every element GetAllElements returns after a load. The
 * GetAll* queries flatten the lists into new arrays, or build new WallHole objects from doors and
 * windows.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Elements.Hard;
using EvteRex.Elements.Special;
using EvteRex.Elements.Virtual;
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvteRex
{
    /// <summary>
    /// 户型模板(3d)的样板
    /// 第一版设计的数据格式核心数据
    /// </summary>
    
    [Serializable]
    public class SampleHouseDocument : Document
    {
      

        

        /// <summary>
        /// These lists are public and can be edited directly, but then RootDocument is not set and
        /// OnAdd and OnRemove are not called.
        /// </summary>
        public List<LightSource> listLightSource = new List<LightSource>();
        public List<Wall> listWall = new List<Wall>();//一个面墙, 与hole(孔)做减法运算得到的3d对象模型叫做wall
        public List<MultiWall> listMultiWall = new List<MultiWall>();
        public List<SingleWall> listSingleWall = new List<SingleWall>();//面墙

        public List<CurveWall> listCurveWall = new List<CurveWall>();//曲墙



        public List<Floor> listFloor = new List<Floor>();
        public List<Ceiling> listCeiling = new List<Ceiling>();
        public List<Window> listWindow = new List<Window>();//孔
        public List<Door> listDoor = new List<Door>();//孔
        public List<Pillar> listPillar = new List<Pillar>();


        public List<SkirtingLine> listSkirtingLine = new List<SkirtingLine>();//踢脚线
        public List<Wallpaper> listWallpaper = new List<Wallpaper>();//墙纸

    

        public List<Room> listHouse = new List<Room>();

        public SampleHouseDocument()
            : base()
        {
        }

       


        /// <summary>
        ///  不建议使用   已经改为Add
        /// </summary>
        /// <param name="element"></param>
        [Obsolete("不建议使用   已经改为Add")]
        public  void Put(Element element)
        {
            // Forwards unchanged to Add, so it behaves exactly like Add.
            this.Add(element);
        }

        /// <summary>
        /// 往Document添加一个元素(Element)
        /// </summary>
        /// <param name="element"></param>
        public override void Add(Element element)
        {
            // OnAdd runs after the element is stored and rooted (at the end), so setting
            // RootDocument is not recorded as an undoable property change; the add is still
            // reported for a type that matches none of the branches below and lands in no list.
            // The checks are independent ifs, not else-ifs, so a type matching two branches would
            // be placed in both lists.
            if (element is SingleWall)
            {
                // Every branch sets RootDocument before storing the element. Remove does not clear
                // it, so a removed element still points at this document.
                element.RootDocument = this;
                this.listSingleWall.Add(element as SingleWall);
            }
            if (element is MultiWall)
            {
                element.RootDocument = this;
                this.listMultiWall.Add(element as MultiWall);
            }
            if (element is CurveWall)
            {
                element.RootDocument = this;
                this.listCurveWall.Add(element as CurveWall);
            }
            if (element is Floor)
            {
                element.RootDocument = this;
                this.listFloor.Add(element as Floor);
            }
            if (element is Ceiling)
            {
                element.RootDocument = this;
                this.listCeiling.Add(element as Ceiling);
            }
            if (element is Window)
            {
                element.RootDocument = this;
                this.listWindow.Add(element as Window);
            }
            if (element is Door)
            {
                element.RootDocument = this;
                this.listDoor.Add(element as Door);
            }
            if (element is SkirtingLine)
            {
                element.RootDocument = this;
                this.listSkirtingLine.Add(element as SkirtingLine);
            }
            if (element is Wallpaper)
            {
                element.RootDocument = this;
                this.listWallpaper.Add(element as Wallpaper);
            }
            if (element is LightSource)
            {
                element.RootDocument = this;
                this.listLightSource.Add(element as LightSource);
            }
            if (element is Pillar)
            {
                element.RootDocument = this;
                this.listPillar.Add(element as Pillar);
            }
            this.OnAdd(element);
        }

        /// <summary>
        /// 往Document删除一个元素(Element)
        /// </summary>
        /// <param name="element"></param>
        public override void Remove(Element element)
        {
            // OnRemove is called before the lists change. It is also called for an element that
            // matches no branch or is not in any list.
            this.OnRemove(element);

            // Unlike Add, each branch returns, so only the first matching list is changed.
            // List.Remove takes out the first equal entry and does nothing when there is none, so
            // a second removal changes no list.
            if (element is SingleWall)
            {
                this.listSingleWall.Remove(element as SingleWall);
                return;
            }
            if (element is MultiWall)
            {
                this.listMultiWall.Remove(element as MultiWall);
                return;
            }
            // CurveWall has its own branch, so removing one takes it out of listCurveWall.
            if (element is CurveWall)
            {
                this.listCurveWall.Remove(element as CurveWall);
                return;
            }
            if (element is Floor)
            {
                this.listFloor.Remove(element as Floor);
                return;
            }
            if (element is Ceiling)
            {
                this.listCeiling.Remove(element as Ceiling);
                return;
            }
            if (element is Window)
            {
                this.listWindow.Remove(element as Window);
                return;
            }
            if (element is Door)
            {
                this.listDoor.Remove(element as Door);
                return;
            }
            if (element is SkirtingLine)
            {
                this.listSkirtingLine.Remove(element as SkirtingLine);
                return;
            }

            if (element is Wallpaper)
            {
                this.listWallpaper.Remove(element as Wallpaper);
                return;
            }
            if (element is LightSource)
            {
                this.listLightSource.Remove(element as LightSource);
                return;
            }
            if (element is Pillar)
            {
                this.listPillar.Remove(element as Pillar);
                return;
            }

        }
        /// <summary>
        /// 当需要撤销动作时使用状态恢复(Recover),恢复后还要继续撤销, 那么使用状态恢复(Recover)会失效.
        /// 所以这里使用了回滚(Rollback)
        /// </summary>
        /// <param name="chang"></param>
        /// <param name="oldvalue"></param>
        /// <returns></returns>
        protected override bool FallbackDocumentStateProcess(DocumentChangingEventArgs chang, object oldvalue)
        {

            // Each case runs the opposite of the recorded change. An add is undone by Remove, a
            // removal by Add, and a property change by writing the old value back.
            switch (chang.ChangingType)
            {

                case DocumentChangingType.DocumentPropertyChanging:
                    {
                        // The property is found by name on the document's runtime type and set
                        // with reflection, so the name must match a public property of that type.
                        var doc = chang.Document;
                        System.Reflection.PropertyInfo pro = doc.GetType().GetProperty(chang.PropertyName);
                        pro.SetValue(doc, oldvalue, null);
                    }
                    break;
                case DocumentChangingType.DocumentElementAdding:
                    // The public Remove is used so that the lists are updated and OnRemove runs
                    // just as for any other edit.
                    chang.Document.Remove(chang.Element);
                    break;
                case DocumentChangingType.DocumentElementRemoveing:
                    // Re-adding through Add puts the element back into its type list and sets
                    // RootDocument again.
                    chang.Document.Add(chang.Element);
                    break;
                case DocumentChangingType.ElementPropertyChanging:
                    {
                        var ele = chang.Element;
                        // The element's runtime type is used, so properties declared in subclasses
                        // such as Door are found too.
                        System.Reflection.PropertyInfo pro = ele.GetType().GetProperty(chang.PropertyName);
                        pro.SetValue(ele, oldvalue, null);
                    }
                    break;
                default:
                    break;

            }
            // The result is true for every change type, including ones that fall to default and do
            // nothing.
            return true;
        }

        public override void ReInit_Xml()
        {
            // The base reload runs first. Because RootDocument carries XmlIgnore and JsonIgnore,
            // the loaded elements have no document link until this loop sets it again.
            base.ReInit_Xml();
            foreach (var e in this.GetAllElements())
            {
                e.RootDocument = this;
            }
        }

        public override void ReInit_Json()
        {
            base.ReInit_Json();
            foreach (var e in this.GetAllElements())
            {
                e.RootDocument = this;
            }
        }



        /// <summary>
        /// Curve walls are included in this list, so ReInit_Xml and ReInit_Json set their
        /// RootDocument.
        /// </summary>
        public override Element[] GetAllElements()
        {
            // The order is floors, single walls, multi walls, curve walls, windows, doors,
            // pillars, wallpapers, light sources, ceilings and skirting lines. A MultiWall appears
            // as one entry, and the single walls inside it are not listed separately.
            var listAll = new List<Element>();

            foreach (var element in this.listFloor)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listSingleWall)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listMultiWall)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listCurveWall)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listWindow)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listDoor)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listPillar)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listWallpaper)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listLightSource)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listCeiling)
            {
                listAll.Add(element);
            }
            foreach (var element in this.listSkirtingLine)
            {
                listAll.Add(element);
            }

            return listAll.ToArray();
        }
        /// <summary>
        /// 找此墙的左右两边关联的墙
        /// </summary>
        /// <param name="wall"></param>
        /// <param name="szLeft"></param>
        /// <param name="szRight"></param>
        public void GetLinkWall(Wall wall, out Wall[] szLeft, out Wall[] szRight)
        {
            throw new NotImplementedException("查找跟wall相互关联的墙");
        }


        /// <summary>
        /// 返回所有的孔(WallHole 和 3DModel 可进出 孔 包括门 窗 等都已经转换为了孔)
        /// </summary>
        /// <returns></returns>
        public WallHole[] GetAllWallHole(double? thickness = null)
        {
            // Doors come first and then windows, each turned into a new WallHole that is not added
            // to the document. With null, each door uses its own Thickness. Passing for example
            // 0.3 makes every hole 0.3 deep.
            var ls = new List<WallHole>();



            foreach (var d in this.listDoor)
            {
                ls.Add(d.GetHole_Wall(thickness));
            }
            foreach (var w in this.listWindow)
            {
                ls.Add(w.GetHole_Wall(thickness));
            }

            return ls.ToArray();

        }



        /// <summary>
        /// 返回所有的单面墙 包括 MultiWall(分割单面墙) 和SingleWall(整体单面墙)
        /// </summary>
        /// <returns></returns>
        public SingleWall[] GetAllSingleWall()
        {
            // Standalone single walls come first, then each MultiWall's ListSingleWall in order.
            // For example, two single walls and one MultiWall holding three walls give five
            // entries.
            var ls = new List<SingleWall>();
            foreach (var sw in this.listSingleWall)
            {
                ls.Add(sw);
            }
            foreach (var sw in this.listMultiWall)
            {
                foreach (var w in sw.ListSingleWall)
                {
                    ls.Add(w);
                }

            }
            return ls.ToArray();
        }

        public Wall GetAllWall()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// 返回所有的曲面墙(CurveWall)
        /// </summary>
        /// <returns></returns>
        public CurveWall[] GetAllCurveWall()
        {
            // The result is a new array, so changing it does not change listCurveWall, although
            // the CurveWall objects in it are shared.
            var ls = new List<CurveWall>();
            foreach (var w in this.listCurveWall)
            {
                ls.Add(w);
            }

            return ls.ToArray();
        }
    }
}
