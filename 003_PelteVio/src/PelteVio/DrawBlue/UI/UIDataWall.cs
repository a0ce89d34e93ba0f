/*
 * Declares the empty base shared by every UI data holder, and a wall holder. The wall holder's
 * constructor reads length, height, thickness and type from the wall and decides which of these
 * the UI may edit.
 */
using UnityEngine;
namespace PelteVio.DrawBlue.UI
{
    public class UIDataBase
    {

    }
    public class UIDataWall : UIDataBase
    {
        ///当前编辑的墙		
        public GalbevelDraw2DWall m_pEditObj;
        public bool m_bEditorLen;
        public float m_fLen;
        public bool m_bEditorThickness;
        public float m_fThickness;
        public bool m_bEditorHight;
        public float m_fHight;

        public DataWall.wallType m_vWallType;

        public UIDataWall(GalbevelDraw2DWall wall)
        {
            m_pEditObj = wall;
            // Height and thickness are editable only for parapet walls. Length is editable only
            // when the wall reports that it can be modified.
            m_bEditorHight = wall.GetWallType() == DataWall.wallType.parapet;
            m_bEditorThickness = wall.GetWallType() == DataWall.wallType.parapet;
            m_bEditorLen = wall.IsCanModify();
            m_fLen = wall.GetLength();
            m_fHight = wall.GetHight();
            m_fThickness = wall.GetThickness();
            m_vWallType = wall.GetWallType();
        }
    }
}
