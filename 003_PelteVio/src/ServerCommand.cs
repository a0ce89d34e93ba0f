/*
 * Both static image methods return null and ignore their argument.
 */
using UnityEngine;
public class ServerCommand : MonoBehaviour
{

    public static string AddImaage(string path)
    {
        return null;
    }
    public static string AddImage(Texture tex)
    {
        return null;
    }
}
