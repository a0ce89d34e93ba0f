/*
 * Exposes the Win32 Comdlg32 GetOpenFileName dialog call and a wrapper that forwards the same
 * OpenFileName object.
 */
using System.Runtime.InteropServices;

namespace FrameWork.General.System
{
    public class DllTest
    {
        /// <summary>
        /// 对话框函数
        /// </summary>
        [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
        public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

        /// <summary>
        /// The object is marshaled in and out, so results land in it.
        /// </summary>
        public static bool GetOpenFileName1([In, Out] OpenFileName ofn)
        {
            return GetOpenFileName(ofn);
        }

    }
}
