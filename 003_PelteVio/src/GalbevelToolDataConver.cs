using System;

/// <summary>
/// (missing from the tree; written from its callers) Data conversions of the tools: GetArrayWithSymbol splits a
/// list written with a separator ("1,3,4" with ',') into its items (empty items dropped; null gives null).
/// </summary>
public static class GalbevelToolDataConver
{
    public static string[] GetArrayWithSymbol(string text, char symbol)
    {
        if (text == null)
        {
            return null;
        }
        return text.Split(new[] { symbol }, StringSplitOptions.RemoveEmptyEntries);
    }
}
