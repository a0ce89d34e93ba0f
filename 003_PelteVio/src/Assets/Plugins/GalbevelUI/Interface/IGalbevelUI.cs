namespace Assets.Plugins.GalbevelUI.Interface
{
    /// <summary>
    /// Marks a GalbevelUI script.
    /// </summary>
    public interface IGalbevelUI
    {
    }

    /// <summary>
    /// Marks a GalbevelUI component: a GalbevelUI that shows, hides and takes pointer events.
    /// </summary>
    public interface IGalbevelUIComponent : IGalbevelUI
    {
    }
}
