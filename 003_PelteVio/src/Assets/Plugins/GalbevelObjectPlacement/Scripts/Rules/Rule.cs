using Assets.Plugins.GalbevelObjectPlacement.Scripts.Interface;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules
{
    /// <summary>
    /// Base of the placement rules: a behaviour of one target, made with that target and switched by
    /// Enable (on when made).
    /// </summary>
    public abstract class Rule<T> : IRule where T : ITarget
    {
        protected T target;

        public bool Enable { get; set; } = true;

        protected Rule(T target)
        {
            this.target = target;
        }
    }
}
