/*
 * Describes a door for 3D building, where the type names a concrete door model instead of a plan
 * kind. The explicit cast from the plan DataDoor measures the distance between the source's end
 * points. It then picks a model from the plan kind and that width, and copies the other fields
 * across. The end-point objects are shared by reference with the source, so later changes to the
 * plan door's points also show here.
 */
using UnityEngine;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.To3D
{
    public class DataDoor
    {
        public enum DoorModel
        {
            onerotate01,
            onerotate02,
            tworotatte,
            pash01,
            pash02,
            hole,
        }

        public enum OpenType
        {
            leftRotate,
            rightRotate,
            twoOpen,
        }

        //门类型
        public DoorModel doorType;
        public OpenType m_vOpenType;
        public bool m_bShaftIsLeft;
        public DataPoint m_vLeftPoint;
        public DataPoint m_vRightPoint;
        public float m_fHeight;

        public DataDoor() { }

        public float GetWidth()
        {
            return (m_vLeftPoint.GetVerctorPoint() - m_vRightPoint.GetVerctorPoint()).magnitude;
        }

        public static explicit operator DataDoor(global::PelteVio.DrawBlue.DataDoor v)
        {
            DataDoor dataDoor = new DataDoor();
            // This equals GetWidth on the source. It is computed from v because the new object has
            // no points yet.
            float w = (v.m_vLeftPoint.GetVerctorPoint() - v.m_vRightPoint.GetVerctorPoint()).magnitude;
            // Width bands include their lower bound and exclude the upper one. For onerotate, 1.2
            // gives onerotate02, 1.5 gives tworotatte, and exactly 2.0 gives pash02.
            if (v.doorType == global::PelteVio.DrawBlue.DataDoor.DoorType.onerotate)
            {
                if (w < 1.0f)
                {
                    dataDoor.doorType = DoorModel.onerotate01;
                }
                else if (w < 1.5f)
                {
                    dataDoor.doorType = DoorModel.onerotate02;
                }
                else if (w < 1.6f)
                {
                    dataDoor.doorType = DoorModel.tworotatte;
                }
                else if (w < 2.0f)
                {
                    dataDoor.doorType = DoorModel.pash01;
                }
                else
                {
                    dataDoor.doorType = DoorModel.pash02;
                }
            }
            else if (v.doorType == global::PelteVio.DrawBlue.DataDoor.DoorType.tworotatte)
            {
                if (w < 1.0f)
                {
                    dataDoor.doorType = DoorModel.onerotate01;
                }
                else if (w < 1.6f)
                {
                    dataDoor.doorType = DoorModel.tworotatte;
                }
                else if (w < 2.0f)
                {
                    dataDoor.doorType = DoorModel.pash01;
                }
                else
                {
                    dataDoor.doorType = DoorModel.pash02;
                }
            }
            else if (v.doorType == global::PelteVio.DrawBlue.DataDoor.DoorType.pash)
            {
                if (w < 0.5f)
                {
                    dataDoor.doorType = DoorModel.onerotate01;
                }
                else if (w < 2.0f)
                {
                    dataDoor.doorType = DoorModel.pash01;
                }
                else
                {
                    dataDoor.doorType = DoorModel.pash02;
                }
            }
            else if (v.doorType == global::PelteVio.DrawBlue.DataDoor.DoorType.hole)
            {
                dataDoor.doorType = DoorModel.hole;
            }
            else
            {
                // After logging, the cast still returns an object whose doorType keeps its
                // default, onerotate01.
                Debug.LogError("error: 未处理类型 " + v.doorType);
            }
            // The open direction is converted by underlying integer value. Both enums list
            // leftRotate, rightRotate and twoOpen in the same order, so the names line up.
            dataDoor.m_vOpenType = (OpenType)v.m_vOpenType;
            dataDoor.m_bShaftIsLeft = v.m_bShaftIsLeft;
            // These are the source's own DataPoint objects, not copies.
            dataDoor.m_vLeftPoint = v.m_vLeftPoint;
            dataDoor.m_vRightPoint = v.m_vRightPoint;
            dataDoor.m_fHeight = v.m_fHeight;
            return dataDoor;
        }
    }
}
