/// <summary>
/// Values must match tags defined in the Unity Tag Manager; assigning an undefined tag throws.
/// </summary>
public class ObjectTag
{
    public static string floor = "floor";
    public static string furniture = "furniture";
    public static string picture = "picture";
    public static string wall = "wall";
    public static string window = "window";
    public static string PreSetFurniture = "PreSetFurniture";
}
