/*
 * Converts a 2D floor-plan DataBlue of points, walls with their doors and windows, rooms and
 * structural columns into a SampleHouseDocument of 3D elements. JSON text or a JSON file is
 * deserialized with Newtonsoft.Json and passed to ImportFromeDataBlue. That method first calls
 * Pretreatment, which drops zero-length walls and reindexes room wall lists. It then builds each
 * room's floor, ceiling, prism and optional light, then walls with their doors and windows, then
 * pillars, then skirting lines and wallpaper on wall sides that face into a floor. Plan x,y become
 * 3D x,z with y as height, and the order matters because the wall side flags read floors already
 * put and the last two passes read those flags.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.To3D;
using EvteRex.Elements;
using EvteRex.Elements.Hard;
using EvteRex.Elements.Special;
using EvteRex.Elements.Virtual;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
namespace EvteRex.Documents.Importer
{
    public class SampleHouseDocumentImporter_GalbevelDraw2DData
    {
        /// <summary>
        /// Decimal digits passed to Math.Round for plan coordinates, e.g. 1.234567891 becomes
        /// 1.2345679.
        /// </summary>
        private static readonly int limt = 7;
        /// <summary>
        /// 容错处理
        /// </summary>
        /// <returns></returns>
        public static DataBlue Pretreatment(DataBlue db)
        {
            // Edits db in place and returns the same instance. Walls are detected and remapped
            // first and removed only at the end, so every index used while remapping refers to the
            // original wall list.
            UnityEngine.Debug.Log("######### 加载2d户型数据       开始容错处理");
            // 找出所有长度为0的墙壁
            Dictionary<int, DataWall> er_wall = new Dictionary<int, DataWall>();

            // Maps each original wall index to its index after removal, or to -1 if that wall is
            // removed.
            Dictionary<int, int> realIndex = new Dictionary<int, int>();

            for (int i = 0; i < db.m_szWall.Count; i++)
            {
                DataWall dataWall = db.m_szWall[i];
                DataPoint st = db.m_szPoint[dataWall.m_nStartIndex];
                DataPoint ed = db.m_szPoint[dataWall.m_nEndIndex];

                Point2d a = new Point2d(st.x, st.y);
                Point2d b = new Point2d(ed.x, ed.y);

                // Any wall whose two endpoints compare equal as Point2d is collected under its
                // original index, whether it reuses one point index or two points with equal
                // coordinates.
                if (a == b)
                {
                    er_wall.Add(i, dataWall);
                }
            }
            // 计算这个wall对应上的index
            for (int i = 0; i < db.m_szWall.Count; i++)
            {
                // The new index is the old one minus the count of removed walls before it, e.g.
                // with walls 1 and 3 removed out of 0..4, old index 4 becomes 2 and old index 2
                // becomes 1.
                int e = 0;//错误墙个数
                foreach (KeyValuePair<int, DataWall> kv in er_wall)
                {
                    if (kv.Key < i)
                    {
                        e++; // 如果 key 小于错误的墙，那就减个1
                    }
                }

                realIndex.Add(i, i - e);
            }

            // 反向对应  -1 为移除
            foreach (KeyValuePair<int, DataWall> kv in er_wall)
            {
                // Removed walls are overwritten last so that room references to them are dropped
                // rather than shifted.
                realIndex[kv.Key] = -1;
            }
            // 开始移除错误的墙壁

            UnityEngine.Debug.Log("######### 发现 " + er_wall.Count + " 个不兼容的墙壁，将要移除");

            // A null room list is treated as empty, and rooms with a null wall list are left
            // untouched.
            foreach (DataRoom dataRoom in db.m_szRoom ?? new List<DataRoom>())
            {
                List<int> roomRefWall = dataRoom.m_szWall;
                if (roomRefWall == null)
                {
                    continue;
                }
                List<int> rr = new List<int>();
                foreach (int i in roomRefWall)
                {
                    // Every index in a room's wall list must be a valid original wall index;
                    // otherwise the dictionary lookup throws KeyNotFoundException.
                    int j = realIndex[i];
                    if (j != -1)
                    {
                        rr.Add(j);
                    }
                }
                dataRoom.m_szWall = rr;
            }

            // remove 墙壁
            foreach (KeyValuePair<int, DataWall> kv in er_wall)
            {
                // Removal happens after all rooms are remapped, because removing earlier would
                // shift the positions the mapping was computed from.
                db.m_szWall.Remove(kv.Value);
            }

            return db;
        }



        /// <summary>
        /// 3D户型数据 导入 EvteRex
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static SampleHouseDocument ImportFromeDataBlue(DataBlue db)
        {

            // 容错
            db = Pretreatment(db);

            SampleHouseDocument shd = new SampleHouseDocument();


            // 创建房间
            if (db.m_szRoom != null)
            {
                foreach (DataRoom dataRoom in db.m_szRoom)
                {

                    if (dataRoom.m_szWall != null)
                    {
                        List<Point3d> floorPoint = new List<Point3d>();
                        List<Point3d> ceilingPoint = new List<Point3d>();

                        // Walks consecutive wall pairs and keeps each wall's start point, oriented
                        // so that its end is the point index it shares with the next wall. For
                        // walls W0..W3 this adds the starts of W0, W1 and W2 plus the end of W2,
                        // giving four corners. The last wall only closes the ring. With fewer than
                        // two walls the loop does not run and the point arrays stay empty.
                        for (int imax = 0; imax < dataRoom.m_szWall.Count - 1; imax++)
                        {
                            DataWall dw = db.m_szWall[dataRoom.m_szWall[imax]];
                            DataWall dwNext = db.m_szWall[dataRoom.m_szWall[imax + 1]];

                            int indexStart = dw.m_nStartIndex;
                            int indexEnd = dw.m_nEndIndex;

                            // If the next wall touches this wall's start index, the wall runs
                            // backwards relative to the ring, so start and end are swapped. The
                            // test compares point indices, not coordinates, and a wall sharing no
                            // index with the next keeps its stored direction.
                            if (dwNext.m_nStartIndex == indexStart || dwNext.m_nEndIndex == indexStart)
                            {
                                indexStart = dw.m_nEndIndex;
                                indexEnd = dw.m_nStartIndex;
                            }

                            DataPoint s = db.m_szPoint[indexStart];
                            DataPoint e = db.m_szPoint[indexEnd];

                            // Plan y becomes 3D z, the floor sits at height 0 and the ceiling at
                            // 2.7, and the same rounded x,z is used for both.
                            Point3d floorPointS = new Point3d(Math.Round(s.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(s.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                            Point3d floorPointE = new Point3d(Math.Round(e.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(e.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                            Point3d ceilingPointS = new Point3d(Math.Round(s.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 2.7, Math.Round(s.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                            Point3d ceilingPointE = new Point3d(Math.Round(e.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 2.7, Math.Round(e.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));

                            floorPoint.Add(floorPointS);
                            ceilingPoint.Add(ceilingPointS);

                            // On the last pair the current wall's end is also added, which
                            // supplies the corner the last wall starts from.
                            if (imax == dataRoom.m_szWall.Count - 2)
                            {
                                floorPoint.Add(floorPointE);
                                ceilingPoint.Add(ceilingPointE);
                            }
                        }

                        Floor floor = new Floor(floorPoint.ToArray());
                        Ceiling ceiling = new Ceiling(ceilingPoint.ToArray());
                        // The room's body is the prism spanned by the floor and ceiling shapes of
                        // the same polygon.
                        EvteRex.Elements.Virtual.Room room = new EvteRex.Elements.Virtual.Room() { Label = dataRoom.m_sName, Body = new Prism(floor.Shape, ceiling.Shape) };
                        ceiling.Thickness = 0.1;
                        floor.Thickness = 0.01;
                        shd.Put(floor);
                        shd.Put(ceiling);
                        shd.Put(room);
                        // 生成灯光
                        double roomArea = AreaCompute.ComputePolygonArea(floor.Shape);
                        // Only rooms with a floor area above 2 get a light.
                        if (roomArea > 2)
                        {
                            Point3d ps = Polygon3dToolkit.GetCentreOfGravity(floor.Shape);
                            Point3d ce = Polygon3dToolkit.GetCentreOfGravity(ceiling.Shape);

                            Vector3d ve = ce - ps;
                            // The light sits 80% of the way from the floor centroid to the ceiling
                            // centroid, so with the ceiling at 2.7 it hangs at about 2.16.
                            Vector3d pt = (Vector3d)(ps + ve * 0.8);
                            LightSource newLight = new LightSource();
                            newLight.lightColor = Color.white;
                            newLight.origin = (Point3d)pt;
                            newLight.type = LightType.point;
                            var e = Math.Sqrt(roomArea);
                            // The radius is twice the square root of the area, e.g. an area of 16
                            // gives a radius of 8.
                            newLight.point_radius = e * 2;
                            shd.Put(newLight);

                        }
                    }

                }
            }



            // 遍历墙壁，创建墙

            for (var i = 0; i < db.m_szWall.Count; i++)
            {
                // Each wall from the cleaned list becomes one SingleWall plus the doors and
                // windows it carries.
                DataWall dataWall = db.m_szWall[i];
                DataPoint st = db.m_szPoint[dataWall.m_nStartIndex];
                DataPoint ed = db.m_szPoint[dataWall.m_nEndIndex];
                double height = dataWall.m_fHeight;
                double thickness = dataWall.m_fThickness;

                Point3d start = new Point3d(Math.Round(st.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(st.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                Point3d end = new Point3d(Math.Round(ed.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(ed.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                // Walls are built at the same fixed 2.7 as the ceilings, with the plan thickness
                // cast to float.
                SingleWall newWall = new SingleWall(start, end, 2.7f, (float)thickness);

                shd.Put(newWall);

                //          【该墙体法线】         【极小偏移量】

                Vector3d pointLeftNomel = (Vector3d)(start + (Vector3d)end) / 2 + (newWall.GetLeftNomel().normalized) * 0.1;

                // Two probe points lie 0.1 from the wall's midpoint along its left and right
                // normals, and each side counts as inside if its probe falls in a floor polygon.
                Vector3d pointRightNomel = (Vector3d)(start + (Vector3d)end) / 2 + (newWall.GetRightNomel().normalized) * 0.1;

                // Both flags start false and are only ever switched on, so a wall between two
                // rooms can be inside on both sides and an outer wall on neither.
                newWall.IsNomelLeftInHouse = false;
                newWall.IsNomelRightInHouse = false;

                // The floors come from the room loop above, which runs before this loop, so walls
                // need rooms built first to be classified.
                foreach (Floor floor in shd.listFloor)
                {
                    if (Polygon3dToolkit.IsPointProductIn(floor.Shape, (Point3d)pointLeftNomel)) { newWall.IsNomelLeftInHouse = true; }

                    if (Polygon3dToolkit.IsPointProductIn(floor.Shape, (Point3d)pointRightNomel)) { newWall.IsNomelRightInHouse = true; }
                }

                // 用墙创建门

                if (dataWall.m_szDataDoor != null)
                {
                    foreach (PelteVio.DrawBlue.DataDoor item in dataWall.m_szDataDoor)
                    {
                        // Each door entry is cast to the To3D subtype; an entry of another type
                        // makes the cast throw InvalidCastException.
                        PelteVio.DrawBlue.To3D.DataDoor dd = (PelteVio.DrawBlue.To3D.DataDoor)item;
                        DataPoint sp = dd.m_vLeftPoint;
                        DataPoint ep = dd.m_vRightPoint;

                        Point3d doorS = new Point3d(Math.Round(sp.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(sp.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                        Point3d doorE = new Point3d(Math.Round(ep.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), 0, Math.Round(ep.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));

                        // Door points lie at height 0, the initializer replaces the constructor's
                        // height with the plan door height, and the door takes the wall's
                        // thickness.
                        Door newDoor = new Door(doorS, doorE, 2, 0.2)
                        {
                            Height = dd.m_fHeight,
                            Thickness = thickness
                        };

                        // Both single-swing models map to the single door, both push models to the
                        // sliding door and a hole to no door; any other model keeps the door's
                        // default type.
                        switch (dd.doorType)
                        {
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.onerotate01:
                                newDoor.DoorType = DoorType.default_singledoor;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.onerotate02:
                                newDoor.DoorType = DoorType.default_singledoor;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.tworotatte:
                                newDoor.DoorType = DoorType.default_doubledoor;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.pash01:
                                newDoor.DoorType = DoorType.default_slidingdoor;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.pash02:
                                newDoor.DoorType = DoorType.default_slidingdoor;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.DoorModel.hole:
                                newDoor.DoorType = DoorType.none;
                                break;
                            default:
                                break;
                        }
                        switch (dd.m_vOpenType)
                        {
                            case PelteVio.DrawBlue.To3D.DataDoor.OpenType.leftRotate:
                                newDoor.IsOpenToLeft = true;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.OpenType.rightRotate:
                                newDoor.IsOpenToLeft = false;
                                break;
                            case PelteVio.DrawBlue.To3D.DataDoor.OpenType.twoOpen:
                                // A double-opening door is flagged as opening to the left;
                                // unmatched open types leave the flag as constructed.
                                newDoor.IsOpenToLeft = true;
                                break;
                            default:
                                break;

                        }
                        newDoor.IsShaftToLeft = dd.m_bShaftIsLeft;
                        shd.Add(newDoor);

                        // The door state is chosen from the wall's IsInHouse, so it depends on the
                        // side flags set above.
                        if (newWall.IsInHouse)
                        {
                            newDoor.DoorState = DoorState.open;
                        }
                        else
                        {
                            newDoor.DoorState = DoorState.close;
                        }
                    }
                }

                // 用墙创建窗

                if (dataWall.m_szDataWindow != null)
                {
                    foreach (PelteVio.DrawBlue.DataWindow item in dataWall.m_szDataWindow)
                    {
                        // Like doors, each window entry must be the To3D subtype for the cast to
                        // succeed.
                        PelteVio.DrawBlue.To3D.DataWindow dw = (PelteVio.DrawBlue.To3D.DataWindow)item;
                        DataPoint sp = dw.m_vLeftPoint;
                        DataPoint ep = dw.m_vRightPoint;

                        // Window corners are placed at the plan's ground level as their height,
                        // while x and z are rounded like the other points.
                        Point3d doorS = new Point3d(Math.Round(sp.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), dw.m_fGroundLevel, Math.Round(sp.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));
                        Point3d doorE = new Point3d(Math.Round(ep.x, SampleHouseDocumentImporter_GalbevelDraw2DData.limt), dw.m_fGroundLevel, Math.Round(ep.y, SampleHouseDocumentImporter_GalbevelDraw2DData.limt));

                        Window newWindow = new Window(doorS, doorE, 1)
                        {
                            Height = dw.m_fHeight,
                            Thickness = thickness
                        };

                        // The base and derived type values are only written to the console; the
                        // mapping below uses the derived windowType.
                        PelteVio.DrawBlue.DataWindow.WindowType type = item.windowType;
                        PelteVio.DrawBlue.To3D.DataWindow.WindowModel t2 = dw.windowType;
                        Console.WriteLine("old taype:::::::::" + type);
                        Console.WriteLine("now taype:::::::::" + t2);



                        // The three general models map to the standard window, the wave models to
                        // bay windows and the French models to French windows; other values keep
                        // the default.
                        switch (dw.windowType)
                        {
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.general01:
                                newWindow.WindowType = WindowType.default_window;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.general02:
                                newWindow.WindowType = WindowType.default_window;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.general03:
                                newWindow.WindowType = WindowType.default_window;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.waveWindow01:
                                newWindow.WindowType = WindowType.default_baywindow;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.waveWindow02:
                                newWindow.WindowType = WindowType.default_baywindow;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.waveWindow03:
                                newWindow.WindowType = WindowType.default_baywindow;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.frenchWindow01:
                                newWindow.WindowType = WindowType.default_frenchwindow;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.frenchWindow02:
                                newWindow.WindowType = WindowType.default_frenchwindow;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.WindowModel.frenchWindow03:
                                newWindow.WindowType = WindowType.default_frenchwindow;
                                break;
                            default:
                                break;
                        }

                        // Windows have no double-opening case, so only left or right rotation
                        // changes IsOpenToLeft.
                        switch (dw.m_vOpenType)
                        {
                            case PelteVio.DrawBlue.To3D.DataWindow.OpenType.leftRotate:
                                newWindow.IsOpenToLeft = true;
                                break;
                            case PelteVio.DrawBlue.To3D.DataWindow.OpenType.rightRotate:
                                newWindow.IsOpenToLeft = false;
                                break;
                            default:
                                break;
                        }

                        shd.Add(newWindow);
                    }
                }

            }



            // 创建结构柱
            foreach (DataStructural structural in db.m_szStructural)
            {
                // The structural list must not be null, since foreach over null throws. Pillar
                // positions use the raw plan x,y as x,z, without the rounding applied to walls.
                var pillar = new Pillar();
                switch (structural.m_vStructuralType)
                {
                    case DataStructural.structuralType.rect:
                        pillar.PillarType = PillarType.default_pollar_square;
                        pillar.Height = 2.7;
                        // R takes the width for square pillars and the radius for circular ones; a
                        // pillar of any other type is still added with its default settings.
                        pillar.R = structural.m_fWidth;
                        pillar.Position = new Point3d(structural.m_vPostion.x, 0, structural.m_vPostion.y);
                        break;
                    case DataStructural.structuralType.circular:
                        pillar.PillarType = PillarType.default_pollar_circular;
                        pillar.Height = 2.7;
                        pillar.R = structural.m_fRadius;
                        pillar.Position = new Point3d(structural.m_vPostion.x, 0, structural.m_vPostion.y);
                        break;
                    default:
                        break;
                }
                shd.Add(pillar);
            }

            // Adds one skirting line for each wall side flagged as facing into a floor, so a wall
            // inside on both sides gets two.
            foreach (SingleWall wall in shd.listSingleWall)
            {
                if (wall.IsNomelLeftInHouse)
                {
                    shd.Add(new SkirtingLine(wall, wall.GetLeftNomel(), 0.01, 0.1));
                }
                if (wall.IsNomelRightInHouse)
                {
                    shd.Add(new SkirtingLine(wall, wall.GetRightNomel(), 0.01, 0.1));
                }
            }

            // A second pass adds wallpaper on the same inside-facing sides, so all skirting lines
            // enter the document before any wallpaper.
            foreach (SingleWall wall in shd.listSingleWall)
            {
                if (wall.IsNomelLeftInHouse)
                {
                    shd.Add(new Wallpaper(wall, wall.GetLeftNomel()));
                }
                if (wall.IsNomelRightInHouse)
                {
                    shd.Add(new Wallpaper(wall, wall.GetRightNomel()));
                }
            }

            return shd;
        }




        public static SampleHouseDocument ImportFromJsonString(string json)
        {
            DataBlue dataBlue;
            // The JSON must deserialize into a DataBlue with point and wall lists whose indices
            // agree, because the importer indexes them directly.
            dataBlue = JsonConvert.DeserializeObject<DataBlue>(json);
            SampleHouseDocument sampleHouse = ImportFromeDataBlue(dataBlue);
            return sampleHouse;

        }



        public static SampleHouseDocument ImportFromJsonFile(string filepath)
        {
            // Reads the whole file as text, then follows the same path as ImportFromJsonString.
            string json = File.ReadAllText(filepath);
            DataBlue dataBlue;
            dataBlue = JsonConvert.DeserializeObject<DataBlue>(json);
            SampleHouseDocument sampleHouse = ImportFromeDataBlue(dataBlue);
            return sampleHouse;

        }


    }


}
