/*
 * Adds a spotlight range to MiaoLight. A negative value is ignored and the previous value,
 * initially 0, is kept.
 */
using UnityEngine;
//聚光灯和光照范围
public class MiaoSpotLight : MiaoLight
{
    //设置聚光灯的光照范围


    private float spotLightRange = 0;

    public float SpotLightRange
    {
        get
        {
            return spotLightRange;
        }

        set
        {
            if (value >= 0)
            {
                spotLightRange = value;
            }
        }
    }
}
