/*
 * Holds a door drawn in plan: its kind, open direction, hinge side, two end points and height.
 * Each mirror or rotate method passes the same transform to both end points, so the door moves in
 * place and its width does not change.
 */
using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class DataDoor
    {
        public enum DoorType
        {
            onerotate,
            tworotatte,
            pash,
            hole,
        }

        public enum OpenType
        {
            leftRotate,
            rightRotate,
            twoOpen,
        }

        //门类型
        public DoorType doorType;
        public OpenType m_vOpenType;
        public bool m_bShaftIsLeft;
        public DataPoint m_vLeftPoint;
        public DataPoint m_vRightPoint;
        public float m_fHeight;

        public DataDoor() { }

        public void ReversalUpDown()
        {
            m_vLeftPoint.ReversalUpDown();
            m_vRightPoint.ReversalUpDown();
        }

        public void ReversalLeftRight()
        {
            m_vLeftPoint.ReversalLeftRight();
            m_vRightPoint.ReversalLeftRight();
        }

        public void ReversalRightAngle()
        {
            m_vLeftPoint.ReversalRightAngle();
            m_vRightPoint.ReversalRightAngle();
        }

        public float GetWidth()
        {
            // Width is the straight-line distance between the two end points, so (0,0) and (0.8,0)
            // give 0.8. Both points must be set before this is called.
            return (m_vLeftPoint.GetVerctorPoint() - m_vRightPoint.GetVerctorPoint()).magnitude;
        }
    }
}
