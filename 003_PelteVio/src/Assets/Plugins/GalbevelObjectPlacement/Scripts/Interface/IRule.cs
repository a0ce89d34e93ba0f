namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Interface
{
    /// <summary>
    /// A placement rule that a target keeps, one per rule type (Target_UnityBoxCollider.AddRule/GetRule).
    /// A rule acts only while it is enabled.
    /// </summary>
    public interface IRule
    {
        bool Enable { get; set; }
    }
}
