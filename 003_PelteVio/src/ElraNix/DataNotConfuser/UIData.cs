namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// Base of the data the screens show: every reply shape the server's JSON is read into derives from it, and
    /// a view's setUIData takes it. It holds nothing itself; one product's data is also a key of the placed
    /// models (HouseDesignManager), by reference.
    /// </summary>
    public class UIData
    {
    }
}
