/*
 * Holds only an empty static method that Unity runs once at startup.
 */
using UnityEngine;
using NorreVia.EventSystems;
using TorlaDex;

namespace TorsaNor
{
    public class EffectColler
    {
        [RuntimeInitializeOnLoadMethod]
        static void _init()
        {
        }

    }
}
