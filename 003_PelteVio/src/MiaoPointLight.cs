/*
 * Adds a point-light range to MiaoLight. A negative value is ignored and the previous value,
 * initially 0, is kept.
 */
using UnityEngine;
//点光源光照范围和强度封装
public class MiaoPointLight : MiaoLight
{
    //设置点光源光照范围最大值

    private float pointLightRange = 0;

    public float PointLightRange
    {
        get
        {
            return pointLightRange;
        }

        set
        {
            if (value >= 0)
            {
                pointLightRange = value;
            }
        }
    }
}
