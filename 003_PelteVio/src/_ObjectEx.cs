/*
 * _PrintAllInfo uses reflection to write each public instance field of an object to the console as
 * a "name = value" line.
 */
using System.Reflection;
using System;

/// <summary>
/// 类型拓展
/// </summary>
public static class _ObjectEx
{
    public static void _PrintAllInfo(this object obj)
    {
        Type type = obj.GetType();
        // Properties and static or non-public fields are skipped, and a null obj throws at
        // GetType.
        FieldInfo[] fieldinfos = type.GetFields(BindingFlags.Instance | BindingFlags.Public);

        foreach (FieldInfo fieldinfo in fieldinfos)
        {
            string namei = fieldinfo.Name;
            var val = fieldinfo.GetValue(obj);

            Console.WriteLine(namei + " = " + val);
        }
    }


    public static void _FillAllField(this object obj, object sources)
    {
        
    }
}
