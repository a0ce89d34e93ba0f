/*
 * Model components that record their real size, with door, window, fresco and pillar variants, and
 * the logic that picks the best-sized model and scales it to a wanted size. Door and window models
 * come from a shared static registry. They are filtered by their enum fields and flags and then
 * narrowed by FindBestMatch, which compares width first, then height, then thickness. AdjustTo
 * sets the local scale to the wanted size divided by the real size. The split-door variant scales
 * the frame and leaves separately and places the leaves from recorded starting positions. Fresco
 * and pillar lookups skip the registry and load from Resources on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using EvteRex.Common;
using EvteRex.Elements.Hard;

namespace TorsaNor.DAL.local
{
    [AddComponentMenu("TorsaNor/Local/mapping_model")]
    public class LocalModel : MonoBehaviour
    {
        public enum CoordinateAxis
        {
            /// <summary>
            /// 模型自身宽度方向
            /// </summary>
            X,
            /// <summary>
            /// 模型自身高度方向
            /// </summary>
            Y,
            /// <summary>
            /// 模型自身厚度方向
            /// </summary>
            Z
        }

        public string theme;
        public string style;


        /// <summary>
        /// These are the unscaled model's real sizes along its own X, Y and Z. AdjustTo divides by
        /// them and FindBestMatch measures against them, so a zero here makes the scale factor
        /// infinite.
        /// </summary>
        public float realWidth;
        public float realHeight;
        public float realThickness;


        /// <summary>
        /// A static registry shared by all LocalModel types and filled through the Registration
        /// methods. A model added twice is listed twice for later searches.
        /// </summary>
        public static List<LocalModel> listLocalModel = new List<LocalModel>();

        public static void RegistrationModel(LocalModel model)
        {
            listLocalModel.Add(model);
        }

        public static void RegistrationModels(LocalModel[] models)
        {
            // A null array throws here. Null entries are stored, but FindAllLocalModelByType never
            // returns them because a null fails the is test.
            foreach (var item in models)
            {
                RegistrationModel(item);
            }
        }






        /// <summary>
        /// 查找所有指定类型的模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static T[] FindAllLocalModelByType<T>() where T : LocalModel
        {
            List<T> outList = new List<T>();

            // The is test also keeps subclasses, so asking for LocalModel_door returns any
            // registered LocalModel_door_split as well.
            var queryResult = from lm in listLocalModel where lm is T select lm;
            foreach (var item in queryResult)
            {
                outList.Add(item as T);
            }

            return outList.ToArray();
        }

        //用这个函数
        public static T FindBestMatch<T>(T[] src, float wantWidth, float wantHeight, float wantThickness) where T : LocalModel
        {
            Debug.Log("开始查找最优适配"
                + "    src.count=" + src.Length
                + "   wantW=" + wantWidth
                + "   wantH=" + wantHeight
                + "    wantT=" + wantThickness);

            foreach (var item in src)
            {
                Debug.Log("查找最优适配 src=" + item.name);
            }



            // Each tuple holds the model and its absolute difference from the wanted width
            // (Item2), height (Item3) and thickness (Item4).
            List<EvteRex.Common.Tuple<T, float, float, float>> matchAll = new List<EvteRex.Common.Tuple<T, float, float, float>>();

            //计算与原始输入尺寸适配度
            foreach (var item in src)
            {
                var vw = Math.Abs(item.realWidth - wantWidth);
                var vh = Math.Abs(item.realHeight - wantHeight);
                var vt = Math.Abs(item.realThickness - wantThickness);
                EvteRex.Common.Tuple<T, float, float, float> itemTuple = new EvteRex.Common.Tuple<T, float, float, float>(item, vw, vh, vt);
                matchAll.Add(itemTuple);
            }


            Debug.Log("查找最优适配   构建 matchAll" + "    lenth=" + matchAll.Count);

            if (matchAll.Count <= 0)
            {
                Debug.Log("没有查找到数据   ----------！");
                return null;
            }

            if (matchAll.Count == 1)
            {
                Debug.Log("查找最优适配   只有一个   直接返回   ----------！");
                return matchAll[0].Item1;
            }



            Debug.Log("查找最优适配   先匹配长   ----------！");
            //先匹配长
            Debug.Log("输入=" + matchAll.Count);
            // Keeps only the models tied for the smallest width difference, using exact float
            // equality. For example, wanted 0.9 × 2.1 × 0.1 against A (0.9, 2.0, 0.2), B (0.9,
            // 2.1, 0.3) and C (1.0, 2.1, 0.1) keeps A and B. The height step then keeps B, and C
            // is dropped even though its height and thickness fit exactly.
            matchAll = matchAll.OrderBy(item => item.Item2).ToList();
            float kw = (matchAll[0].Item2);
            var lwt = from s in matchAll where s.Item2 == kw select s;
            matchAll = lwt.ToList();
            Debug.Log("输出=" + matchAll.Count);
            if (matchAll.Count == 1)
            {
                Debug.Log("最优适配   只有一个   直接返回   ----------！");
                return matchAll[0].Item1;
            }


            Debug.Log("查找最优适配   再匹配宽   ----------！");
            //再匹配宽
            Debug.Log("输入=" + matchAll.Count);

            // Height only breaks ties left by width, so a better height never outweighs a worse
            // width.
            matchAll = matchAll.OrderBy(item => item.Item3).ToList();
            float kh = (matchAll[0].Item3);
            var lht = from s in matchAll where s.Item3 == kh select s;
            matchAll = lht.ToList();
            Debug.Log("输出=" + matchAll.Count);
            if (matchAll.Count == 1)
            {
                Debug.Log("最优适配   只有一个   直接返回   ----------！");
                return matchAll[0].Item1;
            }



            Debug.Log("查找最优适配   再匹配厚度   ----------！");
            //再匹配厚度
            Debug.Log("输入=" + matchAll.Count);

            // Thickness is the last tie-break. If several models are still tied, the first one
            // left is returned, and because OrderBy is stable that is the earliest of them in src.
            matchAll = matchAll.OrderBy(item => item.Item4).ToList();
            float kt = (matchAll[0].Item4);
            var ltt = from s in matchAll where s.Item4 == kt select s;
            matchAll = ltt.ToList();
            Debug.Log("输出=" + matchAll.Count);
            if (matchAll.Count >= 1)
            {
                Debug.Log("最优适配   只有一个   直接返回   ----------！");
                return matchAll[0].Item1;
            }



            return null;


        }



        /// <summary>
        /// 按照指定尺寸调整模型
        /// </summary>
        public virtual void AdjustTo(float width, float height, float thickness)
        {
            // The scale is set outright rather than multiplied, so calling again with the same
            // size gives the same result. For example, realWidth 0.8 and width 1.2 give an X scale
            // of 1.5.
            var scaleFactorW = width / realWidth;
            var scaleFactorH = height / realHeight;
            var scaleFactorT = thickness / realThickness;
            this.transform.localScale = new Vector3(scaleFactorW, scaleFactorH, scaleFactorT);
        }


        public virtual LocalModel CreateNew(Transform parent)
        {

            // Hands off to the generic CreateNew<LocalModel> on this instance with the given
            // parent.
            LocalModel newModel = this.CreateNew<LocalModel>(parent);
            return newModel;

        }


    }


    #region well-koned-model

    /// <summary>
    /// 门和窗自带有开关逻辑，所以可以进一步从标准模型里分割出来
    /// </summary>
    [AddComponentMenu("TorsaNor/Local/mapping_model_door")]
    public class LocalModel_door : LocalModel
    {

        //门类型
        public EvteRex.Elements.Hard.DoorType DoorType;
        //门状态
        public EvteRex.Elements.Hard.DoorState DoorState;
        //门把手朝左
        public bool IsOpenToLeft;
        //门轴朝左
        public bool IsShaftToLeft;
        /// <summary>
        /// Draws an editor outline in the model's own space. The box spans X from -realWidth/2 to
        /// +realWidth/2, Y from 0 to realHeight, and Z from 0 to realThickness plus 0.4, with a
        /// unit ray along local forward.
        /// </summary>
        void OnDrawGizmos()
        {
            Gizmos.color = Color.black;
            Gizmos.matrix = transform.localToWorldMatrix;
            Vector3 size = new Vector3(realWidth, realHeight, realThickness + 0.4f);
            Vector3 center = size / 2;
            center.x = 0;
            Gizmos.DrawWireCube(center, size);
            Gizmos.DrawRay(Vector3.zero, Vector3.forward);
        }

        public static LocalModel_door FindBestMatch(float wantWidth, float wantHeight, float wantThickness, bool isOpenToLeft, bool isShaftToLeft, EvteRex.Elements.Hard.DoorType type = EvteRex.Elements.Hard.DoorType.default_door, EvteRex.Elements.Hard.DoorState state = EvteRex.Elements.Hard.DoorState.close)
        {
            var all = LocalModel.FindAllLocalModelByType<LocalModel_door>();
            // Type, state, handle side and shaft side must all match exactly before size is
            // considered. When nothing matches, FindBestMatch returns null.
            var q = from door in all
                    where
                    door.DoorType == type &&
                    door.DoorState == state &&
                    door.IsOpenToLeft == isOpenToLeft &&
                    door.IsShaftToLeft == isShaftToLeft
                    select door;
            Debug.Log("加载LocalModel_door   type=" + type + "  state=" + state);

            return FindBestMatch(q.ToArray(), wantWidth, wantHeight, wantThickness);
        }

        public override LocalModel CreateNew(Transform parent)
        {
            return base.CreateNew(parent);
        }
    }



    /// <summary>
    /// 门模型
    /// </summary>
    public class LocalModel_door_split : LocalModel_door
    {
        //----------
        [Header("门框模型")]
        public float realDoorFrameWidth;
        public float realDoorFrameHeight;
        public float realDoorFrameThickness;

        [Header("门模型")]
        public float realDoorWidth;
        public float realDoorHeight;
        public float realDoorThickness;

        [Header("左边的门模型")]
        public float realLeftDoorWidth;
        public float realLeftDoorHeight;
        public float realLeftDoorThickness;

        [Header("右边的门模型")]
        public float realRightDoorWidth;
        public float realRightDoorHeight;
        public float realRightDoorThickness;
        //----------
        [Header("模型位置")]
        public Transform transformDoorFrame;

        /// <summary>
        /// The parts that AdjustTo moves and scales. Any of them left null is skipped.
        /// </summary>
        public Transform transformDoor;

        public Transform transformLeftDoor;
        public Transform transformRightDoor;
        //----------
        [Header("初始位置记录")]
        public Vector3 initialLocalPosition_Door;

        /// <summary>
        /// The recorded starting positions. AdjustTo rebuilds each leaf's position from these
        /// rather than from its current position, so repeated calls do not compound.
        /// </summary>
        public Vector3 initialLocalPosition_LeftDoor;
        public Vector3 initialLocalPosition_RightDoor;

        void OnDrawGizmos()
        {


            Gizmos.color = Color.black;
            Gizmos.matrix = transform.localToWorldMatrix;
            Vector3 size = new Vector3(realWidth, realHeight, realThickness + 0.4f);
            Vector3 center = size / 2;
            center.x = 0;
            Gizmos.DrawWireCube(center, size);
            Gizmos.DrawRay(Vector3.zero, Vector3.forward);


            Gizmos.color = Color.green;
            var doorFrameSize = new Vector3(realDoorFrameWidth, realDoorFrameHeight, realDoorFrameThickness + 0.4f);
            // The frame box is centred on the same point as the outer box, since that centre comes
            // from the outer size, so only its extent differs.
            Vector3 doorFrameCenter = size / 2;
            doorFrameCenter.x = 0;
            Gizmos.DrawWireCube(doorFrameCenter, doorFrameSize);
        }


        /// <summary>
        /// Unlike the base version, this leaves the root transform's scale alone. It scales the
        /// frame for every door type, and moves and scales leaves only for single and double doors.
        /// </summary>
        public override void AdjustTo(float width, float height, float thickness)
        {


            #region 计算缩放


            var scaleFactorW = width / realWidth;
            var scaleFactorH = height / realHeight;
            var scaleFactorT = thickness / realThickness;

            // The frame and the leaf scale to the full wanted size, and each of the two leaves to
            // half the wanted width. For example, a double-door leaf with a real width of 0.45 and
            // a wanted width of 0.9 gets a factor of 1.
            var scaleFactorW_doorFrame = width / realDoorFrameWidth;
            var scaleFactorH_doorFrame = height / realDoorFrameHeight;
            var scaleFactorT_doorFrame = thickness / realDoorFrameThickness;

            var scaleFactorW_door = width / realDoorWidth;
            var scaleFactorH_door = height / realDoorHeight;
            var scaleFactorT_door = thickness / realDoorThickness;


            var scaleFactorW_leftdoor = (width / 2) / realLeftDoorWidth;
            var scaleFactorH_leftdoor = height / realLeftDoorHeight;
            var scaleFactorT_leftdoor = thickness / realLeftDoorThickness;


            var scaleFactorW_rightdoor = (width / 2) / realRightDoorWidth;
            var scaleFactorH_rightdoor = height / realRightDoorHeight;
            var scaleFactorT_rightdoor = thickness / realRightDoorThickness;





            #endregion

            #region



            //调整门框
            if (transformDoorFrame != null)
            {
                Vector3 localscaleDoorFrame = transformDoorFrame.localScale;
                // Each axis keeps the sign it already had, so a part mirrored by a negative scale
                // stays mirrored while its size changes.
                localscaleDoorFrame.x = localscaleDoorFrame.x > 0 ? scaleFactorW_doorFrame : -scaleFactorW_doorFrame;
                localscaleDoorFrame.y = localscaleDoorFrame.y > 0 ? scaleFactorH_doorFrame : -scaleFactorH_doorFrame;
                localscaleDoorFrame.z = localscaleDoorFrame.z > 0 ? scaleFactorT_doorFrame : -scaleFactorT_doorFrame;
                transformDoorFrame.localScale = localscaleDoorFrame;
            }

            switch (this.DoorType)
            {
                case DoorType.none:
                    //初始类型 不调整
                    break;
                case DoorType.custom:
                    //不调整
                    break;
                case DoorType.default_door:
                    //旧格式不调整
                    break;
                case DoorType.default_singledoor:
                    //调整单开门
                    if (transformDoor != null)
                    {
                        //首先调整到原始的位置
                        var localPos = this.initialLocalPosition_Door;

                        // The position is rebuilt from the recorded initial value times the
                        // frame's width factor, so it does not drift over repeated calls. For
                        // example, an initial x of 0.4 and a factor of 1.5 put the leaf at x 0.6.
                        localPos.x = localPos.x * scaleFactorW_doorFrame;
                        transformDoor.localPosition = localPos;

                        Vector3 localscaleDoor = transformDoor.localScale;
                        // The leaf's local X takes the thickness factor and its Z takes the width
                        // factor, so the leaf's own Z axis is treated as its width.
                        localscaleDoor.x = localscaleDoor.x > 0 ? scaleFactorT_door : -scaleFactorT_door;
                        localscaleDoor.y = localscaleDoor.y > 0 ? scaleFactorH_door : -scaleFactorH_door;
                        localscaleDoor.z = localscaleDoor.z > 0 ? scaleFactorW_door : -scaleFactorW_door;
                        transformDoor.localScale = localscaleDoor;
                    }

                    break;
                case DoorType.default_doubledoor:
                    //调整双开门

                    float halfWidth = width / 2;
                    // Each leaf gets half the wanted width, with the same axis swap and sign
                    // keeping as the single leaf. A missing leaf transform is skipped without
                    // affecting the other leaf.
                    if (transformLeftDoor != null)
                    {
                        //首先调整到原始的位置
                        var localPos = this.initialLocalPosition_LeftDoor;

                        localPos.x = localPos.x * scaleFactorW_doorFrame;
                        transformLeftDoor.localPosition = localPos;
                        Vector3 localscaleLeftDoor = transformLeftDoor.localScale;
                        localscaleLeftDoor.x = localscaleLeftDoor.x > 0 ? scaleFactorT_leftdoor : -scaleFactorT_leftdoor;
                        localscaleLeftDoor.y = localscaleLeftDoor.y > 0 ? scaleFactorH_leftdoor : -scaleFactorH_leftdoor;
                        localscaleLeftDoor.z = localscaleLeftDoor.z > 0 ? scaleFactorW_leftdoor : -scaleFactorW_leftdoor;
                        transformLeftDoor.localScale = localscaleLeftDoor;

                    }
                    if (transformRightDoor != null)
                    {

                        //首先调整到原始的位置
                        var localPos = this.initialLocalPosition_RightDoor;
                        localPos.x = localPos.x * scaleFactorW_doorFrame;
                        transformRightDoor.localPosition = localPos;
                        Vector3 localscaleRightDoor = transformRightDoor.localScale;
                        localscaleRightDoor.x = localscaleRightDoor.x > 0 ? scaleFactorT_rightdoor : -scaleFactorT_rightdoor;
                        localscaleRightDoor.y = localscaleRightDoor.y > 0 ? scaleFactorH_rightdoor : -scaleFactorH_rightdoor;
                        localscaleRightDoor.z = localscaleRightDoor.z > 0 ? scaleFactorW_rightdoor : -scaleFactorW_rightdoor;
                        transformRightDoor.localScale = localscaleRightDoor;
                    }
                    break;
                case DoorType.default_slidingdoor:
                    //移门不调整
                    break;
                default:
                    break;
            }

            #endregion
        }




    }
    #endregion



    [AddComponentMenu("TorsaNor/Local/mapping_model_window")]
    public class LocalModel_window : LocalModel
    {
        public EvteRex.Elements.Hard.WindowType WindowType;
        public EvteRex.Elements.Hard.WindowState WindowState;

        public static LocalModel_window FindBestMatch(float wantWidth, float wantHeight, float wantThickness, EvteRex.Elements.Hard.WindowType type = EvteRex.Elements.Hard.WindowType.default_window, EvteRex.Elements.Hard.WindowState state = EvteRex.Elements.Hard.WindowState.close)
        {
            var all = LocalModel.FindAllLocalModelByType<LocalModel_window>();
            // Type and state must match exactly before sizes are compared.
            var q = from window in all where window.WindowType == type && window.WindowState == state select window;
            return FindBestMatch(q.ToArray(), wantWidth, wantHeight, wantThickness);
        }

        public override void AdjustTo(float width, float height, float thickness)
        {
            // Passing realThickness makes the Z scale exactly 1, so a bay window keeps its
            // modelled depth whatever thickness is asked for.
            if (this.WindowType == EvteRex.Elements.Hard.WindowType.default_baywindow)
            {
                //如果是飘窗那么就不调整深度
                base.AdjustTo(width, height, this.realThickness);
            }
            else
            {
                base.AdjustTo(width, height, thickness);
            }
        }


    }




    [AddComponentMenu("TorsaNor/Local/mapping_model_fresco")]
    public class LocalModel_fresco : LocalModel
    {
        /// <summary>
        /// Loads every fresco from Resources on each call instead of using listLocalModel. With no
        /// name it returns the first one found, or null if there are none; otherwise it returns the
        /// first whose object name matches.
        /// </summary>
        public static LocalModel_fresco Find(string name = null)
        {
            var frescos = Resources.LoadAll<LocalModel_fresco>(string.Empty);
            if (name == null)
            {
                return frescos.FirstOrDefault();
            }
            else
            {
                foreach (var fresc in frescos)
                {
                    if (fresc.name == name)
                    {
                        return fresc;
                    }
                }
            }
            return null;
        }



    }
    [AddComponentMenu("TorsaNor/Local/mapping_model_pillar")]
    public class LocalModel_pillar : LocalModel
    {
        public EvteRex.Elements.Hard.PillarType PillarType;
        /// <summary>
        /// Returns the first pillar in Resources whose PillarType equals the argument, or null.
        /// With no argument it looks for PillarType.none.
        /// </summary>
        public static LocalModel_pillar Find(EvteRex.Elements.Hard.PillarType type = EvteRex.Elements.Hard.PillarType.none)
        {
            var pillars = Resources.LoadAll<LocalModel_pillar>(string.Empty);
            foreach (var window in pillars)
            {
                if (window.PillarType == (EvteRex.Elements.Hard.PillarType)type)
                {
                    return window;
                }
            }
            return null;
        }

        public override LocalModel CreateNew(Transform parent)
        {
            return base.CreateNew(parent);
        }
    }
}
