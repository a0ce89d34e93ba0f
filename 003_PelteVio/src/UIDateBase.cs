/// <summary>
/// Empty common base for the UI data records; it adds no state.
/// </summary>
public class UIDateBase
{
    public UIDateBase()
    {
    }
}
