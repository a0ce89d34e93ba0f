/*
 * Runs a two-click ruler on a plane that receives pointer events, keeping its state in
 * GalbevelDraw2DManage.modeRuler. A left press in waiting or copyok stores the start point and
 * sets startDraw. From then on each ManagedUpdate moves the end to the mouse and redraws the
 * shared ruler line. A second left press fixes the end and sets setRuler, and a right press while
 * drawing goes back to waiting. End points pass through Magnet before they are drawn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class MiaoDrawToolPlane_Ruler : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public static MiaoDrawToolPlane_Ruler s_instance;
        public static MiaoDrawToolPlane_Ruler instance
        {
            get
            {
                // Unlike the line singletons, this one is never built on demand: with no awake
                // plane it logs and returns null.
                if (s_instance) return s_instance;
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        private Vector2 m_vFromPoint, m_vToPoint;

        // Use this for initialization
        private void Awake()
        {
            s_instance = this;
        }

        public override void ManagedUpdate()
        {
            // startDraw lasts only one update before turning into drawing, so both states draw on
            // every update until a click changes the mode.
            if (GalbevelDraw2DManage.modeRuler == ModeReuler.startDraw)
            {
                GalbevelDraw2DManage.modeRuler = ModeReuler.drawing;
                Drawing();
            }
            else if (GalbevelDraw2DManage.modeRuler == ModeReuler.drawing)
            {
                Drawing();
            }
        }
        private void OnDestroy()
        {
            s_instance = null;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            Debug.Log("ruler plane down  "+ GalbevelDraw2DManage.modeRuler);
            // In Unity's mouse input, pointer id -1 is the left button, -2 the right and -3 the
            // middle; touches have other ids and do nothing here.
            if (eventData.pointerId == -1)
            {
                if (GalbevelDraw2DManage.modeRuler == ModeReuler.copyok|| GalbevelDraw2DManage.modeRuler == ModeReuler.waiting)
                {
                    GalbevelDraw2DManage.modeRuler = ModeReuler.startDraw;
                    m_vFromPoint = eventData.ExSceenToCanvas();
                }
                else if (GalbevelDraw2DManage.modeRuler == ModeReuler.drawing)
                {
                    // The end point comes from the click itself rather than the last update. It is
                    // snapped and drawn the same way Drawing does before the mode moves on to
                    // setRuler.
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
                    MiaoDrawToolRulerLine.instance.DrawLine(m_vFromPoint, m_vToPoint);
                    GalbevelDraw2DManage.modeRuler = ModeReuler.setRuler;
                }
            }
            else if (eventData.pointerId == -2)
            {
                if (GalbevelDraw2DManage.modeRuler == ModeReuler.drawing)
                {
                    // Cancelling only changes the mode. The last drawn line stays where it is
                    // until the next start point redraws it.
                    GalbevelDraw2DManage.modeRuler = ModeReuler.waiting;
                }
            }
            else if (eventData.pointerId == -3)
            {

            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {

        }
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
            // When Magnet reports P2X or P2Y, its New point replaces the mouse point; any other
            // mode keeps the raw point.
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
            MiaoDrawToolRulerLine.instance.DrawLine(m_vFromPoint, m_vToPoint);
        }
    }
}
