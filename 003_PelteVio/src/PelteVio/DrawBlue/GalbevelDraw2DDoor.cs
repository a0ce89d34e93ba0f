/*
 * Places and edits one 2D door symbol on the walls of a plan drawn on a UI canvas. The
 * parameterless Create builds a loose door from default data for s_sCreateDoorType under the
 * door/window plane; the other Create rebuilds a saved door on a given wall, and CheckError then
 * marks it valid or in error. SetPostion snaps the door to walls through Magnet, and on a drop it
 * either attaches the door to a wall or deletes it. ReShow turns on the one opening icon that
 * matches the type, shaft side and open type, and m_pCurrentShowIcon caches it so sizes and
 * colours can be applied to it. Select mode registers SetModeGeneral on the "ClosePopUIForm"
 * event, and general mode unregisters it, so closing the menu returns the door to its default
 * look.
 */
#region

using System.Collections.Generic;
using PelteVio;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.DoorWind.Icon;
using PelteVio.Math;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DDoor : GalbevelDraw2DBaseWindDoor
    {
        /// <summary>
        /// Counter appended to new instance names; both Create overloads increment it and
        /// ResetIndex sets it back to 0.
        /// </summary>
        private static int s_nIndex;

        /// <summary>
        /// Type read by the parameterless Create, so it must be set before that call.
        /// </summary>
        public static DataDoor.DoorType s_sCreateDoorType;

        /// <summary>
        /// Rect whose world position is the door centre and whose size is the door footprint; the
        /// m_vPostion setter writes to it.
        /// </summary>
        [SerializeField] private RectTransform m_pRectTransfrom;

        /// <summary>
        /// Body image: GroupPoint parents both end handles to it, and EnableEvent toggles its
        /// raycastTarget.
        /// </summary>
        [SerializeField] private RawImage m_pMidDoor;

        /// <summary>
        /// The five opening icons; ReShow deactivates all of them and then activates at most one.
        /// </summary>
        [SerializeField] private RawImage m_pOneLeftOpen;

        [SerializeField] private RawImage m_pOneRightOpen;

        [SerializeField] private RawImage m_pTwoLeftOpen;

        [SerializeField] private RawImage m_pTwoRightOpen;

        [SerializeField] private RawImage m_pPashOpen;

        /// <summary>
        /// End handles; their positions give the width (GetWidth) and the data points written out
        /// by GetData.
        /// </summary>
        [SerializeField] private GalbevelDraw2DDoorPoint m_pDoorPointLeft;

        [SerializeField] private GalbevelDraw2DDoorPoint m_pDoorPointRight;

        private static GalbevelDraw2DDoor s_current;

        /// <summary>
        /// When false, SetModeGeneral returns at once; EnableFrameWorkEvent sets it, while Register
        /// and Unregister reset it to true.
        /// </summary>
        private bool m_bEffectiveEvent = true;

        /// <summary>
        /// Wall the door belongs to; stays null for a door from the parameterless Create until
        /// SetPostion drops it onto a wall.
        /// </summary>
        private GalbevelDraw2DWall m_pWall;

        private DataDoor m_vDoor;

        /// <summary>
        /// Backing value of m_vPostion, stored after ExPrecision3 rounding.
        /// </summary>
        private Vector2 m_vPos;

        /// <summary>
        /// Cache behind m_pCurrentShowIcon.
        /// </summary>
        private RawImage m_pCurrentShowIcon2;

        public static GalbevelDraw2DDoor current
        {
            get
            {
                // Unity's bool test is also false for a destroyed component, so a destroyed door
                // makes this log a warning and return null.
                if (!s_current)
                {
                    Debuger.LogWarning("error: s_current is null");
                    return null;
                }
                return s_current;
            }
            set { s_current = value; }
        }

        /// <summary>
        /// general, select or error; a drop while in error deletes the door, and each SetMode
        /// method skips its work when the mode already matches.
        /// </summary>
        private ModeEditorWinDoor m_vMode;

        public static void ResetIndex()
        {
            s_nIndex = 0;
        }

        /// <summary>
        /// Makes a new, not yet placed door: it is parented to the plane rather than a wall and
        /// sized with SetDefData. It returns null and logs when the prefab cannot be loaded.
        /// </summary>
        public static GalbevelDraw2DDoor Create()
        {
            var tempData = GetDefDoor(s_sCreateDoorType);

            var obj = Resources.Load("Prefabs/2D/Door_2D", typeof(GameObject)) as GameObject;
            if (!obj)
            {
                Debug.LogError("error: create door is null");
                return null;
            }

            obj = Instantiate(obj);
            obj.name = "Door_2D_" + s_nIndex;
            obj.transform.SetParent(MiaoDraw2DDoorWindPlane.instance.transform);
            // Same 0.001 scale as the overload below, so rect sizes given in thousandths of a
            // metre show at metre scale.
            obj.transform.localScale = Vector3.one * 0.001f;
            current = obj.GetComponent<GalbevelDraw2DDoor>();
            current.SetDefData(tempData);
            s_nIndex++;
            return current;
        }

        /// <summary>
        /// Restores a saved door onto dataWall. SetData positions it at the midpoint of the saved
        /// points and sizes it to the wall thickness, and CheckError then decides between general
        /// and error mode.
        /// </summary>
        public static GalbevelDraw2DDoor Create(DataDoor dataDoor, GalbevelDraw2DWall dataWall)
        {
            var obj = Resources.Load("Prefabs/2D/Door_2D", typeof(GameObject)) as GameObject;
            if (!obj)
            {
                Debug.LogError("error: create door is null");
                return null;
            }

            obj = Instantiate(obj);
            obj.name = "Door_2D_" + s_nIndex;
            obj.transform.SetParent(dataWall.transform);
            obj.transform.localScale = Vector3.one * 0.001f;   // millimetre rects, as a new one has

            s_current = obj.GetComponent<GalbevelDraw2DDoor>();
            if (!s_current)
            {
                Debug.LogError("error: no find script in prefab");
            }
            s_current.SetData(dataDoor, dataWall);
            // Runs after SetData, because CheckError reads the handle positions that SetData has
            // just laid out.
            s_current.CheckError(dataWall);
            s_nIndex++;
            return current;
        }

        /// <summary>
        /// All four named types get a height of 2.2; any other type logs an error and keeps the
        /// DataDoor default height. leftRotate with the shaft not on the left is the state that
        /// ReShow draws with the one-leaf left icon at scale (1,1,1).
        /// </summary>
        public static DataDoor GetDefDoor(DataDoor.DoorType type)
        {
            var tempData = new DataDoor();
            tempData.doorType = type;
            if (tempData.doorType == DataDoor.DoorType.hole)
                tempData.m_fHeight = 2.2f;
            else if (tempData.doorType == DataDoor.DoorType.onerotate)
                tempData.m_fHeight = 2.2f;
            else if (tempData.doorType == DataDoor.DoorType.tworotatte)
                tempData.m_fHeight = 2.2f;
            else if (tempData.doorType == DataDoor.DoorType.pash)
                tempData.m_fHeight = 2.2f;
            else
                Debug.LogError("error: no case " + tempData.doorType);

            tempData.m_vOpenType = DataDoor.OpenType.leftRotate;
            tempData.m_bShaftIsLeft = false;
            return tempData;
        }

        /// <summary>
        /// The getter returns the cached value and does not read it back from the transform, so the
        /// rect must only be moved through this setter for the two to stay equal.
        /// </summary>
        private Vector2 m_vPostion
        {
            get { return m_vPos; }
            set
            {
                m_vPos = value.ExPrecision3();
                m_pRectTransfrom.position = m_vPos;
            }
        }

        private void OnDestroy()
        {
            // Takes the destroyed door off the "ClosePopUIForm" event, so SetModeGeneral is not
            // invoked on it afterwards.
            Unregister();
        }

        /// <summary>
        /// 给定默认数据
        /// </summary>
        public void SetDefData(DataDoor data)
        {
            // Widths are in metres: 0.8 for one leaf, 1.55 for double and pash, 1.5 for hole; any
            // other type leaves 0. The depth is a fixed 0.1 because no wall thickness is known
            // yet.
            m_vDoor = data;
            float tempWidth = 0;
            if (data.doorType == DataDoor.DoorType.onerotate)
                tempWidth = 0.8f;
            else if (data.doorType == DataDoor.DoorType.tworotatte)
                tempWidth = 1.55f;
            else if (data.doorType == DataDoor.DoorType.pash)
                tempWidth = 1.55f;
            else if (data.doorType == DataDoor.DoorType.hole)
                tempWidth = 1.5f;
            SetSize(new Vector2(tempWidth, 0.1f));
            // SetSize has already called ReShow, so this is a second pass with the same data.
            ReShow();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void SetData(DataDoor data, GalbevelDraw2DWall wall)
        {
            m_vDoor = data;
            m_pWall = wall;
            // The centre is the midpoint of the saved points, e.g. (1,0) and (2,0) give (1.5,0).
            // SetPostion runs Magnet, so the centre may snap.
            SetPostion((data.m_vLeftPoint.GetVerctorPoint() + data.m_vRightPoint.GetVerctorPoint()) * 0.5f);
            if (m_pWall)
                SetSize(new Vector2(data.GetWidth(), m_pWall.GetThickness()));
            ReShow();
        }

        /// <summary>
        /// Copies the current handle positions into the held DataDoor and returns that same object,
        /// so the caller and the door share it.
        /// </summary>
        public DataDoor GetData()
        {
            m_vDoor.m_vLeftPoint = m_pDoorPointLeft.GetDataPoint();
            m_vDoor.m_vRightPoint = m_pDoorPointRight.GetDataPoint();
            return m_vDoor;
        }

        /// <summary>
        /// 尺寸的单位为M
        /// </summary>
        public void SetWidth(float width)
        {
            if (m_vDoor.doorType == DataDoor.DoorType.onerotate)
                width = Mathf.Clamp(width, 0.1f, 10f);
            else if (m_vDoor.doorType == DataDoor.DoorType.tworotatte)
                width = Mathf.Clamp(width, 0.1f, 10f);
            else if (m_vDoor.doorType == DataDoor.DoorType.pash)
                width = Mathf.Clamp(width, 0.1f, 10f);
            var tempList = m_pWall.GetListPoint();
            var index = tempList.FindIndex(p => p == m_pDoorPointLeft);
            if (index < 1 || index >= tempList.Count - 1)
            {
                Debug.LogError("逻辑错误");
                return;
            }
            var indexRight = tempList.FindIndex(p => p == m_pDoorPointRight);
            if (indexRight < 1 || indexRight >= tempList.Count - 1)
            {
                Debug.LogError("逻辑错误");
                return;
            }
            var min = Mathf.Min(index, indexRight) - 1;
            var max = Mathf.Max(index, indexRight) + 1;
            // Caps the width at the span between the outer neighbours, so a door cannot be wider
            // than its wall segment.
            if (width > (tempList[min].GetPostion() - tempList[max].GetPostion()).magnitude)
                width = (tempList[min].GetPostion() - tempList[max].GetPostion()).magnitude;
            var distance1 = tempList[min].GetPostion() - m_vPostion;
            var distance2 = tempList[max].GetPostion() - m_vPostion;
            if (distance1.magnitude < width / 2)
            {
                m_vPostion = MiaoMathVector.GetToVector(tempList[min].GetPostion(), m_vPostion, width / 2);
            }
            else if (distance2.magnitude < width / 2)
            {
                m_vPostion = MiaoMathVector.GetToVector(tempList[max].GetPostion(), m_vPostion, width / 2);
            }
            var size = new Vector2(width, m_pWall.GetThickness());
            SetSize(size);
            if (m_pCurrentShowIcon)
            {
                // Icon sizes use thousandths of a metre, e.g. 0.9 m becomes 900.
                m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize(width*1000);
            }
        }

        /// <summary>
        /// Needs m_pWall. The config range for the type is capped above by the wall height. With an
        /// assumed config max of 2.4 on a 2.2-high wall, a request of 3.0 stores 2.2. Only the data
        /// changes here; nothing is redrawn.
        /// </summary>
        public void SetHeight(float _height)
        {
            float min, max;
            MiaoDraw2DConfig.GetDoorHightMinMax(out min, out max, m_vDoor.doorType);
            if (m_pWall.GetHight() < max)
                max = m_pWall.GetHight();
            m_vDoor.m_fHeight = Mathf.Clamp(_height, min, max);
        }

        /// <summary>
        /// 展示尺寸
        /// </summary>
        public void ShowSize()
        {
            var temp = new List<GalbevelDraw2DBasePoint>();
            if (!m_pWall)
            {
                Debug.LogError("error: no find belong wall");
                return;
            }
            temp.AddRange(m_pWall.GetPointO());
            temp.Add(m_pDoorPointLeft);
            temp.Add(m_pDoorPointRight);
            temp.Sort(new GalbevelDraw2DBasePoint.SortPoint());
            GalbevelDrawToolShowSize.instance.ShowSize(temp[0].GetPostion(),
                temp[1].GetPostion(), temp[2].GetPostion(), temp[3].GetPostion(), 0.2f);
            m_pWall.HideSize();
        }

        /// <summary>
        /// Reverses ShowSize: it hides the tool and brings back the wall's size display when the
        /// door has a wall.
        /// </summary>
        public void HideSize()
        {
            GalbevelDrawToolShowSize.instance.HideUI();
            if (m_pWall)
            {
                m_pWall.ShowSize();
            }
        }

        public float GetHeight()
        {
            return m_vDoor.m_fHeight;
        }

        /// <summary>
        /// Measured from the handles, whereas FitWallThickness takes the width from m_vDoor.
        /// </summary>
        public override float GetWidth()
        {
            return (m_pDoorPointLeft.GetPostion() - m_pDoorPointRight.GetPostion()).magnitude;
        }

        public override void FitWallThickness()
        {
            if (!m_pWall)
                return;
            SetSize(new Vector2(m_vDoor.GetWidth(), m_pWall.GetThickness())
                .ExPrecision3());
        }

        /// <summary>
        /// Handles are first grouped under the body so that resizing the body carries them. Their
        /// anchoredPosition is then zeroed so each sits on its anchor in the resized body, and the
        /// icon is redrawn.
        /// </summary>
        private void SetSize(Vector2 size)
        {
            GroupPoint();
            m_pRectTransfrom.ExSetSizeL(size);
            var rect = m_pDoorPointLeft.GetComponent<RectTransform>();
            if (rect)
                rect.anchoredPosition = Vector2.zero;
            rect = m_pDoorPointRight.GetComponent<RectTransform>();
            if (rect)
                rect.anchoredPosition = Vector2.zero;
            ReShow();
        }

        /// <summary>
        /// Reparents both handles to the door root, out of the body; GroupPoint undoes this.
        /// </summary>
        public void SeparatePoint()
        {
            m_pDoorPointLeft.transform.SetParent(transform);
            m_pDoorPointRight.transform.SetParent(transform);
        }

        public void GroupPoint()
        {
            m_pDoorPointLeft.transform.SetParent(m_pMidDoor.transform);
            m_pDoorPointRight.transform.SetParent(m_pMidDoor.transform);
        }

        public GalbevelDraw2DDoorPoint GetOtherPoint(GalbevelDraw2DDoorPoint point)
        {
            // Returns the opposite handle; for a point that belongs to neither handle it logs and
            // returns null.
            if (m_pDoorPointLeft == point)
                return m_pDoorPointRight;
            if (m_pDoorPointRight == point)
                return m_pDoorPointLeft;
            Debug.LogError("error:调用错误");
            return null;
        }

        /// <summary>
        /// Needs m_pWall. Recomputes the centre and length from the handles, e.g. (0,0) and (0.9,0)
        /// give centre (0.45,0) and an icon width of 900. Pash and hole icons also take the
        /// thickness; a hidden icon is not resized.
        /// </summary>
        public void SetPostionWithPoint()
        {
            var p1 = m_pDoorPointLeft.GetPostion();
            var p2 = m_pDoorPointRight.GetPostion();
            m_vPostion = (p1 + p2)*0.5f;
            m_pRectTransfrom.ExSetSizeL(new Vector2((p1 - p2).magnitude, m_pWall.GetThickness()));
            if (m_pCurrentShowIcon == null)
                return;
            if (m_pCurrentShowIcon.gameObject.activeInHierarchy)
            {
                if (m_vDoor.doorType == DataDoor.DoorType.pash || m_vDoor.doorType == DataDoor.DoorType.hole)
                {
                    m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize((p1 - p2).magnitude*1000, m_pWall.GetThickness()*1000);
                }
                else
                {
                    m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize((p1 - p2).magnitude * 1000);
                }
            }
        }

        /// <summary>
        /// While dragging, the door follows the snapped point. With putDown, a drop where Magnet
        /// finds no wall deletes the door and returns to editor mode, and a P2L snap drops it onto
        /// the wall unless CheckError flagged an error. Any other snap mode just moves the door.
        /// </summary>
        public void SetPostion(Vector2 pos, bool putDown = false)
        {
            var result = Magnet.GetMag(pos, this, GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
            if (putDown && result.mag.Mode == MagMode.No)
            {
                Delete();
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                return;
            }
            if(result.mag.Mode == MagMode.P2L)
            {
                pos = result.mag.New;
                if (!result.wall)
                {
                    Debug.LogError("error: no find wall");
                    SetModeGeneral();
                }
                else
                {
                    // Takes the wall's rotation before CheckError, so the check runs with the door
                    // aligned to the wall.
                    transform.rotation = result.wall.transform.rotation;
                    CheckError(result.wall);
                    if (putDown)
                    {
                        if (m_vMode == ModeEditorWinDoor.error)
                        {
                            Delete();
                            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                            return;
                        }
                        transform.SetParent(result.wall.transform);
                        m_pWall = result.wall;
                        // Only the depth changes to the new wall's thickness, in thousandths; the
                        // width is kept.
                        m_pRectTransfrom.sizeDelta = new Vector2(m_pRectTransfrom.sizeDelta.x, m_pWall.GetThickness()*1000);
                        m_vPostion = pos;
                        // Saves history only for a successful drop; the plain moves during a drag
                        // are not recorded.
                        HistoryManager.Instance.SaveCurrent();
                        return;
                    }
                }
            }
            m_vPostion = pos;
        }

        public override Vector2 GetPostion()
        {
            return m_vPostion;
        }

        /// <summary>
        /// Left handle first, then right; GetPointO returns the handles themselves in the same
        /// order.
        /// </summary>
        public Vector2[] GetPoint()
        {
            var temp = new Vector2[2];
            temp[0] = m_pDoorPointLeft.GetPostion();
            temp[1] = m_pDoorPointRight.GetPostion();
            return temp;
        }

        public GalbevelDraw2DBasePoint[] GetPointO()
        {
            var temp = new GalbevelDraw2DBasePoint[2];
            temp[0] = m_pDoorPointLeft;
            temp[1] = m_pDoorPointRight;
            return temp;
        }

        /// <summary>
        /// Does nothing for the same type. Otherwise the current width is passed through SetWidth
        /// so the new type's clamp applies, which needs a wall. The icon is then redrawn and
        /// history saved.
        /// </summary>
        public void ChagType(DataDoor.DoorType type)
        {
            if (m_vDoor.doorType == type) return;
            m_vDoor.doorType = type;
            SetWidth(GetWidth());
            ReShow();
            HistoryManager.Instance.SaveCurrent();
        }

        public DataDoor.DoorType GetDoorType()
        {
            return m_vDoor.doorType;
        }

        public void ChagRotate()
        {
            //门打开方向
            if (m_vDoor.doorType == DataDoor.DoorType.onerotate)
            {
                if (m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_vDoor.m_vOpenType = DataDoor.OpenType.rightRotate;
                }
                else if (m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_vDoor.m_bShaftIsLeft = false;
                }
                else if (!m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_vDoor.m_vOpenType = DataDoor.OpenType.leftRotate;
                }
                else if (!m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_vDoor.m_bShaftIsLeft = true;
                }
            }
            //门打开方向
            else if (m_vDoor.doorType == DataDoor.DoorType.tworotatte)
            {
                if (m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_vDoor.m_vOpenType = DataDoor.OpenType.rightRotate;
                }
                else if (m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_vDoor.m_vOpenType = DataDoor.OpenType.leftRotate;
                }
            }
            ReShow();
            HistoryManager.Instance.SaveCurrent();
        }

        public GalbevelDraw2DWall GetBelongWall()
        {
            return m_pWall;
        }

        private RawImage m_pCurrentShowIcon
        {
            // With no cached icon, picks the first active one in the fixed order one-left,
            // one-right, two-left, two-right, pash. A cached icon is returned even if it has since
            // been deactivated.
            get
            {
                if (m_pCurrentShowIcon2 == null && m_pOneLeftOpen.gameObject.activeInHierarchy)
                    m_pCurrentShowIcon2 = m_pOneLeftOpen;
                if (m_pCurrentShowIcon2 == null && m_pOneRightOpen.gameObject.activeInHierarchy)
                    m_pCurrentShowIcon2 = m_pOneRightOpen;
                if (m_pCurrentShowIcon2 == null && m_pTwoLeftOpen.gameObject.activeInHierarchy)
                    m_pCurrentShowIcon2 = m_pTwoLeftOpen;
                if (m_pCurrentShowIcon2 == null && m_pTwoRightOpen.gameObject.activeInHierarchy)
                    m_pCurrentShowIcon2 = m_pTwoRightOpen;
                if (m_pCurrentShowIcon2 == null && m_pPashOpen.gameObject.activeInHierarchy)
                    m_pCurrentShowIcon2 = m_pPashOpen;
                return m_pCurrentShowIcon2;

            }
            set { m_pCurrentShowIcon2 = value; }
        }

        /// <summary>
        /// Hides every icon, then shows the one matching the state. One-leaf states reuse two
        /// images and mirror them with localScale; for example (1,-1,1) flips vertically for the
        /// shaft-right, open-right state. A hole shows no icon and leaves the cache unchanged.
        /// </summary>
        private void ReShow()
        {
            m_pOneLeftOpen.gameObject.SetActive(false);
            m_pOneRightOpen.gameObject.SetActive(false);
            m_pTwoLeftOpen.gameObject.SetActive(false);
            m_pTwoRightOpen.gameObject.SetActive(false);
            m_pPashOpen.gameObject.SetActive(false);
            if (m_vDoor.doorType == DataDoor.DoorType.onerotate)
            {
                if (m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_pOneLeftOpen.gameObject.SetActive(true);
                    m_pOneLeftOpen.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
                    m_pCurrentShowIcon = m_pOneLeftOpen;
                }
                else if (m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_pOneRightOpen.gameObject.SetActive(true);
                    m_pOneRightOpen.GetComponent<RectTransform>().localScale = new Vector3(-1, -1, 1);
                    m_pCurrentShowIcon = m_pOneRightOpen;
                }
                else if (!m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_pOneRightOpen.gameObject.SetActive(true);
                    m_pOneRightOpen.GetComponent<RectTransform>().localScale = new Vector3(1, -1, 1);
                    m_pCurrentShowIcon = m_pOneRightOpen;
                }
                else if (!m_vDoor.m_bShaftIsLeft && m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_pOneLeftOpen.gameObject.SetActive(true);
                    m_pOneLeftOpen.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    m_pCurrentShowIcon = m_pOneLeftOpen;
                }
                // sizeDelta.x is already in rect units, so no ×1000 is applied here, unlike
                // SetWidth.
                m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize(m_pRectTransfrom.sizeDelta.x);
            }
            else if (m_vDoor.doorType == DataDoor.DoorType.tworotatte)
            {
                if (m_vDoor.m_vOpenType == DataDoor.OpenType.leftRotate)
                {
                    m_pTwoLeftOpen.gameObject.SetActive(true);
                    m_pCurrentShowIcon = m_pTwoLeftOpen;
                }
                else if (m_vDoor.m_vOpenType == DataDoor.OpenType.rightRotate)
                {
                    m_pTwoRightOpen.gameObject.SetActive(true);
                    m_pCurrentShowIcon = m_pTwoRightOpen;
                }
                m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize(m_pRectTransfrom.sizeDelta.x);
            }
            else if (m_vDoor.doorType == DataDoor.DoorType.pash)
            {
                m_pPashOpen.gameObject.SetActive(true);
                m_pCurrentShowIcon = m_pPashOpen;
                if (m_pWall)
                {
                    m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize(m_pRectTransfrom.sizeDelta.x,m_pWall.GetThickness()*1000);
                }
                else
                {
                    // With no wall, 100 is used, which matches the 0.1 default depth from
                    // SetDefData ×1000.
                    m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>().SetIconSize(m_pRectTransfrom.sizeDelta.x,100);
                }
                return;
            }
        }

        public void Delete()
        {
            // Hides the size display before destruction so it is not left on screen; OnDestroy
            // then unregisters the event.
            HideSize();
            Destroy(gameObject);
        }

        public void EnableEvent(bool enable)
        {
            m_pMidDoor.raycastTarget = enable;
        }

        //检查是否符合规范
        private void CheckError(GalbevelDraw2DWall wall)
        {
            List<GalbevelDraw2DBasePoint> tempListPoint = wall.GetListPoint();
            if (tempListPoint.Contains(m_pDoorPointLeft))
                tempListPoint.Remove(m_pDoorPointLeft);
            if (tempListPoint.Contains(m_pDoorPointRight))
                tempListPoint.Remove(m_pDoorPointRight);
            bool bIsRight = false;
            Vector2 temppos1 = m_pDoorPointLeft.GetPostion();
            Vector2 temppos2 = m_pDoorPointRight.GetPostion();
            for (int i = 0; i < tempListPoint.Count; i += 2)
            {
                var tempA = tempListPoint[i].GetPostion();
                var tempB = tempListPoint[i + 1].GetPostion();
                if (IsOnLine(temppos1, tempA, tempB) && IsOnLine(temppos2, tempA, tempB))
                {
                    bIsRight = true;
                    break;
                }
            }
            if (bIsRight)
            {
                SetModeGeneral();
                return;
            }
            SetModeError();
        }

        public void SetModeError()
        {
            // Already in error, nothing is done; without an active icon only the mode is set.
            if (m_vMode == ModeEditorWinDoor.error)
                return;
            if (!m_pCurrentShowIcon)
            {
                m_vMode = ModeEditorWinDoor.error;
                return;
            }
            // When the icon component is missing, the method logs and returns without setting the
            // error mode.
            var icon = m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>();
            if (!icon)
            {
                Debug.LogError("error: no find icon");
                return;
            }
            icon.SetColorError();
            m_vMode = ModeEditorWinDoor.error;
        }

        /// <summary>
        /// Shows the handles and dimensions, colours the icon, and subscribes to the menu-close
        /// event. A missing icon component returns early, so neither the mode nor the registration
        /// is set.
        /// </summary>
        public void SetModeSelect()
        {
            m_pDoorPointLeft.gameObject.SetActive(true);
            m_pDoorPointRight.gameObject.SetActive(true);
            ShowSize();
            if (m_pCurrentShowIcon)
            {
                var icon = m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>();
                if (!icon)
                {
                    Debug.LogError("error: no find icon");
                    return;
                }
                icon.SetColorSelect();
            }
            m_vMode = ModeEditorWinDoor.select;
            Register();
        }

        //回调?:  生成菜单界面 关闭时触发
        public void SetModeGeneral(object obj = null)
        {
            if (m_vMode == ModeEditorWinDoor.general)
                return;
            if (!m_bEffectiveEvent)
                return;
            m_pDoorPointLeft.gameObject.SetActive(false);
            m_pDoorPointRight.gameObject.SetActive(false);
            HideSize();
            if (m_pCurrentShowIcon)
            {
                var icon = m_pCurrentShowIcon.GetComponent<UIGalbevelDraw2DWinDoorBaseIocn>();
                if (!icon)
                {
                    Debug.LogError("error: no find icon");
                    return;
                }
                icon.SetColorDef();
            }
            m_vMode = ModeEditorWinDoor.general;
            Unregister();
        }

        /// <summary>
        /// Passing false makes the next SetModeGeneral, including the close callback, do nothing
        /// until Register or Unregister resets the flag.
        /// </summary>
        public void EnableFrameWorkEvent(bool enable)
        {
            m_bEffectiveEvent = enable;
        }

        /// <summary>
        /// 关闭菜单后的回调
        /// </summary>
        public void Unregister()
        {
            m_bEffectiveEvent = true;
            PelteVio.UnregisterEvent("ClosePopUIForm", SetModeGeneral);
        }

        /// <summary>
        /// 生成菜单界面 关闭时触发
        /// </summary>
        public void Register()
        {
            m_bEffectiveEvent = true;
            PelteVio.RegisterEvent("ClosePopUIForm", SetModeGeneral);
        }
    }
}
