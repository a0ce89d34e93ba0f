/*
 * Runs a two-click measuring tool on the plan. A left click stores the start point and sets the
 * shared GalbevelDraw2DManage.modeMeasurement to drawstart. From then on, ManagedUpdate redraws a
 * line from the start to the snapped mouse position each frame. A second left click fixes the end
 * and sets drawend. A right click either cancels the line in progress or, when none is in
 * progress, returns the drawing mode to editor. While the component is enabled it sets a custom
 * cursor and shows the mask; disabling undoes both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// no and drawend both accept a new start click; drawstart lasts only until the next
    /// ManagedUpdate, which moves it to drawing.
    /// </summary>
    public enum ModeMeasurement {
        no,
        drawstart,
        drawing,
        drawend
    }


    [RequireComponent(typeof(Image))]
    public class MiaoDrawToolLine : MonoBehaviour
    {
        /// <summary>
        /// Stretches the Image into a bar between the two points: centred on their midpoint, width
        /// equal to the distance times 1000, height 10, turned by the slope angle. Example: start
        /// (0,0), end (1,1) gives position (0.5,0.5), width about 1414 and angle 45 degrees.
        /// </summary>
        public void SetLine(Vector2 start, Vector2 end)
        {
            RectTransform trans = (RectTransform)GetComponent<RectTransform>();
            if (!trans)
            {
                Debuger.LogError("error: no find rectTransfrom");
                return;
            }
            Vector3 pos = (start + end) * 0.5f;
            trans.position = pos;
            trans.sizeDelta = new Vector2((end - start).magnitude*1000, 10f);

            // Atan gives -90 to 90, so a segment and its reverse get the same angle, which suits a
            // bar centred between them. When x is 0, y/x is infinite and Atan gives plus or minus
            // 90.
            pos = end - start;
            if (pos.y == 0)
            {
                GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, Mathf.Atan(pos.y / pos.x)*Mathf.Rad2Deg);
            }
        }
    }

    public class MiaoDrawToolPlane_Measurement : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public static MiaoDrawToolPlane_Measurement s_instance;
        /// <summary>
        /// Logs an error and returns null when no instance has woken yet or the last one was
        /// destroyed.
        /// </summary>
        public static MiaoDrawToolPlane_Measurement instance
        {
            get
            {
                if (s_instance) return s_instance;
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        private Vector2 m_vFromPoint,m_vToPoint;

        // Use this for initialization
        private void Awake()
        {
            s_instance = this;
        }
        public override void ManagedUpdate()
        {
            // The first update after the start click moves to drawing and draws at once, so the
            // preview appears in that same frame.
            if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawstart)
            {
                GalbevelDraw2DManage.modeMeasurement = ModeMeasurement.drawing;
                Drawing();
            }
            else if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawing)
            {
                Drawing();
            }
        }
        protected override void OnEnable()
        {
            base.OnEnable();

            Texture2D _texture = Resources.Load("Icon/juanchi") as Texture2D;
            if (!_texture)
            {
                Debug.LogError("error：缺少卷尺图标");
                return;
            }
            // Unity measures the hotspot from the texture's top left, so (0, height) puts the
            // cursor's point at the icon's bottom-left corner.
            Cursor.SetCursor(_texture, new Vector2(0, _texture.height),CursorMode.Auto);

            if (UIMiaoDraw2DMask.instance)
                UIMiaoDraw2DMask.instance.ShowMask();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            // A null texture brings back the system cursor.
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            if (UIMiaoDraw2DMask.instance)
                UIMiaoDraw2DMask.instance.HideMask();
        }
        private void OnDestroy()
        {
            s_instance = null;
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            // In Unity's standalone input module, -1 is the left button, -2 the right and -3 the
            // middle; the middle button does nothing here.
            if (eventData.pointerId == -1)
            {
                if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.no || GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawend)
                {
                    GalbevelDraw2DManage.modeMeasurement = ModeMeasurement.drawstart;
                    m_vFromPoint = eventData.ExSceenToCanvas();
                }
                else if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawing)
                {
                    // The end point is snapped the same way Drawing does it, so the fixed line
                    // matches the last preview.
                    m_vToPoint = ((Vector3)eventData.position).SceenToCanvas();
                    Mag _mag = Magnet.GetMag(m_vFromPoint, m_vToPoint);
                    if (_mag.Mode == MagMode.P2X)
                    {
                        m_vToPoint = _mag.New;
                    }
                    else if (_mag.Mode == MagMode.P2Y)
                    {
                        m_vToPoint = _mag.New;
                    }
                    MiaoDrawToolMeasurement.instance.DrawLine(m_vFromPoint, m_vToPoint);
                    GalbevelDraw2DManage.modeMeasurement = ModeMeasurement.drawend;

                }
            }
            else if (eventData.pointerId == -2)
            {
                // A right click during drawing drops only the current measurement and stays in the
                // tool.
                if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawing)
                {
                    MiaoDrawToolMeasurement.instance.Hide();
                    GalbevelDraw2DManage.modeMeasurement = ModeMeasurement.no;
                }
                else if (GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.no || GalbevelDraw2DManage.modeMeasurement == ModeMeasurement.drawend)
                {
                    // With no line in progress, a right click leaves measuring for the editor
                    // mode.
                    MiaoDrawToolMeasurement.instance.Hide();
                    GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
            else if (eventData.pointerId == -3)
            {

            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
        }
        /// <summary>
        /// These handlers are empty, but implementing the drag interfaces still makes this object
        /// receive drags that begin on it.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {

        }
        public void Drawing()
        {
            // Reads Input.mousePosition because this runs from the update loop, not from a pointer
            // event.
            m_vToPoint = Input.mousePosition.SceenToCanvas();
            Mag _mag = Magnet.GetMag(m_vFromPoint, m_vToPoint);
            if (_mag.Mode == MagMode.P2X)
            {
                m_vToPoint = _mag.New;
            }
            else if (_mag.Mode == MagMode.P2Y)
            {
                m_vToPoint = _mag.New;
            }
            MiaoDrawToolMeasurement.instance.DrawLine(m_vFromPoint, m_vToPoint);
        }

    }

}
