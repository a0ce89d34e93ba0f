/*
 * Stores a light intensity; the setter keeps values from 0 to 8 inclusive and silently ignores any
 * others.
 */
using UnityEngine;

public class MiaoLight
{
    //封装光照强度

    private float lightLntensity = 0;

    public float LightLntensity
    {
        get
        {
            return lightLntensity;
        }

        set
        {
            if (value >= 0 && value <= 8)
            {
                lightLntensity = value;
            }
        }
    }
}
