/*
 * Converts between the digit strings "0" to "10" and their Chinese numeral characters, in both
 * directions, using two switch statements. Any value outside that set, including null, maps to
 * zero.
 */
using System.Collections.Generic;

public class DigitalcaseconversionTool
{
    static Dictionary<string, int> UpperWordDictionary;
    static Dictionary<string, int> LowerWordDictionary;
    /// <summary>
    /// Only the exact strings "0" to "10" match. Anything else, such as "11", " 3" or null, falls
    /// to the default and returns the zero numeral.
    /// </summary>
    public static string UpperWord(string s)
    {
        switch (s)
        {
            case "0": return "零";
            case "1": return "一";
            case "2": return "二";
            case "3": return "三";
            case "4": return "四";
            case "5": return "五";
            case "6": return "六";
            case "7": return "七";
            case "8": return "八";
            case "9": return "九";
            case "10": return "十";
            default: return "零";
        }
    }

    /// <summary>
    /// This is the inverse of UpperWord. An unknown character returns "0", so a round trip is exact
    /// only for 0 to 10.
    /// </summary>
    public static string LowerWord(string s)
    {
        switch (s)
        {
            case "零": return "0";
            case "一": return "1";
            case "二": return "2";
            case "三": return "3";
            case "四": return "4";
            case "五": return "5";
            case "六": return "6";
            case "七": return "7";
            case "八": return "8";
            case "九": return "9";
            case "十": return "10";
            default: return "0";
        }
    }
}
