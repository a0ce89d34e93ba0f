using System;

namespace EvteRex.Elements.Special
{
    /// <summary>
    /// 灯照的类型
    /// </summary>
    [Serializable]
    public enum LightType
    {
        ///远光灯
        distant,

        ///点光源
        point,

        ///聚光灯
        spotlight
    }
}
