namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Interface
{
    /// <summary>
    /// An object that can be placed: the thing a placement rule (Rule&lt;T&gt;) works on.
    /// </summary>
    public interface ITarget
    {
    }
}
