/*
 * Adds a string extension that returns true for null, empty or whitespace-only text, trimming
 * before it checks the length.
 */
namespace System.Net
{
    using System;

    /// <summary>
    /// 对字符串拓展
    /// </summary>
    public static class stringEX
    {

        /// <summary>
        /// 如果字符串为空或者空白，都返回true
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string str)
        {
            return (str == null || str.Trim().Length <= 0);
        }
    }
}
