/*
 * Describes a window for 3D building: a model choice, open direction, two plan end points, height
 * and height above ground. The explicit cast from the plan DataWindow measures the distance
 * between the source's end points. It picks one of three width-banded models for each of the
 * general, frenchWindow and waveWindow kinds, then copies the remaining fields. The end points
 * stay shared with the source.
 */
using UnityEngine;

namespace PelteVio.DrawBlue.To3D
{
    public class DataWindow
    {
        public enum WindowModel
        {
            general01,
            general02,
            general03,
            waveWindow01,
            waveWindow02,
            waveWindow03,
            frenchWindow01,
            frenchWindow02,
            frenchWindow03,
        }

        public enum OpenType
        {
            leftRotate,
            rightRotate,
        }

        //窗户类型
        public WindowModel windowType;
        public OpenType m_vOpenType;
        public DataPoint m_vLeftPoint;
        public DataPoint m_vRightPoint;
        public float m_fHeight;
        public float m_fGroundLevel;//窗户距离地面的高度

        public DataWindow() { }

        public float GetWidth()
        {
            return (m_vLeftPoint.GetVerctorPoint() - m_vRightPoint.GetVerctorPoint()).magnitude;
        }

        public static explicit operator DataWindow(global::PelteVio.DrawBlue.DataWindow v)
        {
            DataWindow dataWindow = new DataWindow();
            // This matches GetWidth on the source and is the only input to the model choice.
            float w = (v.m_vLeftPoint.GetVerctorPoint() - v.m_vRightPoint.GetVerctorPoint()).magnitude;
            // Each lower bound falls into the next band, so 0.5 gives general01, 0.6 gives
            // general02 and 1.5 gives general03.
            if (v.windowType == global::PelteVio.DrawBlue.DataWindow.WindowType.general)
            {
                if (w < 0.6f)
                {
                    dataWindow.windowType = WindowModel.general01;
                }
                else if (w < 1.5f)
                {
                    dataWindow.windowType = WindowModel.general02;
                }
                else
                {
                    dataWindow.windowType = WindowModel.general03;
                }
            }
            else if (v.windowType == global::PelteVio.DrawBlue.DataWindow.WindowType.frenchWindow)
            {
                // For frenchWindow, 0.9 gives frenchWindow01, 1.0 gives frenchWindow02 and 2.5
                // gives frenchWindow03.
                if (w < 1.0f)
                {
                    dataWindow.windowType = WindowModel.frenchWindow01;
                }
                else if (w < 2.3)
                {
                    dataWindow.windowType = WindowModel.frenchWindow02;
                }
                else
                {
                    dataWindow.windowType = WindowModel.frenchWindow03;
                }
            }
            else if (v.windowType == global::PelteVio.DrawBlue.DataWindow.WindowType.waveWindow)
            {
                // For waveWindow, 1.2 gives waveWindow02 and 2.5 gives waveWindow03.
                if (w < 1.2f)
                {
                    dataWindow.windowType = WindowModel.waveWindow01;
                }
                else if (w < 2.5f)
                {
                    dataWindow.windowType = WindowModel.waveWindow02;
                }
                else
                {
                    dataWindow.windowType = WindowModel.waveWindow03;
                }
            }
            // When the source kind matches none of the branches above, windowType keeps its
            // default of general01 and nothing is logged. The open direction is then converted by
            // underlying integer value.
            dataWindow.m_vOpenType = (OpenType)v.m_vOpenType;
            // The DataPoint objects are shared with the source rather than copied.
            dataWindow.m_vLeftPoint = v.m_vLeftPoint;
            dataWindow.m_vRightPoint = v.m_vRightPoint;
            dataWindow.m_fHeight = v.m_fHeight;
            dataWindow.m_fGroundLevel = v.m_fGroundLevel;
            return dataWindow;
        }
    }
}
