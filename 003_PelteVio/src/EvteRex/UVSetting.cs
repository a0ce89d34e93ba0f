/*
 * Serializable settings holding a UVMODEL mode, an angle and two sizes. Default picks Repeat, 0.5
 * for both UVW and UVH, and an angle of zero.
 */
using System;
using UnityEngine;

namespace EvteRex
{
    [Serializable]
    public struct UVSetting
    {
        public UVMODEL UVModel;
        public double UVAngle;
        public double UVW;
        public double UVH;
        public static readonly UVSetting Default = new UVSetting
        {
            UVModel = UVMODEL.Repeat,
            UVH = 0.5f,
            UVW = 0.5f
        };
    }
}
