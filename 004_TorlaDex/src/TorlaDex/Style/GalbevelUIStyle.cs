/*
 * Declares the GalbevelUIStyle class, which has no members, under TorlaDex.Style.
 */
using Newtonsoft.Json;

namespace TorlaDex.Style
{
    public class GalbevelUIStyle
    {
    }

   
}
