/*
 * Static helpers that walk a LitJson.JsonReader token stream: a caller finds a property by name,
 * then reads its value as text, int or bool, and token names are compared as strings.
 */
using UnityEngine;

public class JsonUtil
{
    public static bool IsPorpertyName(LitJson.JsonReader reader, string property)
    {
        // Reads forward until a PropertyName token, returning false if the stream ends first; if
        // already on a name it does not move, so repeated calls stay on that name.
        while (reader.Token.ToString() != "PropertyName")
        {
            if (!reader.Read())
            {
                return false;
            }
        }
        return reader.Value.ToString() == property;
    }
    public static string GetValue(LitJson.JsonReader reader)
    {
        // Steps once from the name onto its value; otherwise takes the current token's value.
        if (reader.Token.ToString() == "PropertyName")
        {
            reader.Read();
        }
        return reader.Value.ToString();
    }

    public static int GetValueInt(LitJson.JsonReader reader)
    {
        return int.Parse(GetValue(reader));
    }
    public static bool GetValueBoolen(LitJson.JsonReader reader)
    {
        string value = GetValue(reader);

        // Accepts "0"/"1" as well as whatever bool.Parse takes, such as "True"; any other text
        // throws.
        if (value == "0")
        {
            return false;
        }
        else if (value == "1")
        {
            return true;
        }
        return bool.Parse(value);
    }

    public static bool IsObjectStartToken(LitJson.JsonReader reader)
    {
        return "ObjectStart" == reader.Token.ToString();
    }
    public static bool IsObjectEndToken(LitJson.JsonReader reader)
    {
        return "ObjectEnd" == reader.Token.ToString();
    }

    public static bool IsArrayEndToken(LitJson.JsonReader reader)
    {
        return "ArrayEnd" == reader.Token.ToString();
    }

    public static bool IsArrayStartToken(LitJson.JsonReader reader)
    {
        return "ArrayStart" == reader.Token.ToString();
    }
}
