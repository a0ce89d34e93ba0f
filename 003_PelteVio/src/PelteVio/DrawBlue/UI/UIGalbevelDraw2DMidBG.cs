/*
 * Rotates a compass RectTransform to match the shared static GalbevelDraw2DManage.s_eOrientation.
 * ChagOrientation steps that shared orientation to its next value and rotates the graphic to
 * match. AdaptOrientation only reads the current value, and it runs whenever the "CreateBlue"
 * event is sent, so a newly created drawing shows the orientation already stored. Both methods use
 * the same table of eight Z angles.
 */
using System;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.UI
{
    /// <summary>
    /// 
    /// 朝向控制
    /// 
    /// </summary>
    public class UIGalbevelDraw2DMidBG : MonoBehaviour {

        /// <summary>
        /// Compass graphic. Its world rotation, not its local one, is overwritten on every
        /// orientation update.
        /// </summary>
        [SerializeField]
        RectTransform m_pOrientation;
        /// <summary>
        /// Registering in Awake means the handler is already listening before the first
        /// "CreateBlue" event this object could miss.
        /// </summary>
        void Awake()
        {
            Init();
        }
        public void Init()
        {
            PelteVio.RegisterEvent("CreateBlue", new Action<object>(this.AdaptOrientation));
        }

        /// <summary>
        /// Removes the same handler, so the event no longer calls into a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            PelteVio.UnregisterEvent("CreateBlue", new Action<object>(this.AdaptOrientation));
        }

        /// <summary>
        /// 改变方位
        /// </summary>
        public void ChagOrientation()
        {
            // Each call advances the orientation one step through the cycle north → northwest →
            // west → southwest → south → southeast → east → northeast → north. Each step lowers
            // the Z angle by 45 degrees (0, 315, 270, 225, 180, 135, 90, 45, then 0 again). Only
            // one branch runs per call because the branches are chained with else-if. A value
            // outside these eight leaves both the orientation and the rotation unchanged.
            if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northeast)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.north;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southwest)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.south;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 180);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northwest)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.west;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 270);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southeast)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.east;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 90);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.east)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.northeast;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 45);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.north)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.northwest;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 315);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.south)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.southeast;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 135);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.west)
            {
                GalbevelDraw2DManage.s_eOrientation = DataBlue.EOrientation.southwest;
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 225);
            }
        }

        /// <summary>
        /// 方向适应
        /// </summary>
        /// <param name="obj">Object.</param>
        public void AdaptOrientation(object obj)
        {
            // Uses the same angle table as ChagOrientation, for example east gives 90 and
            // southwest gives 225. The orientation is only read, never changed, and the event
            // argument is ignored.
            if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.north)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.south)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 180);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.west)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 270);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.east)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 90);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northeast)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 45);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northwest)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 315);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southeast)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 135);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southwest)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 225);
            }
        }
    }
}
