/*
 * Declares an empty Demo class whose static Init does nothing.
 */
using UnityEngine;

namespace Assets.Update_mivivia.Modules.MiaoMinMap
{
    namespace Demo
    {
        public class Demo
        {
            public static void Init()
            {

            }
        }
    }

}
