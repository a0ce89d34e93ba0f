// Stand-in for MaterialUI's extension methods on Action (the MaterialUI plugin): InvokeIfNotNull calls the action
// when there is one.
using System;

namespace MaterialUI
{
    public static class ActionExtension
    {
        public static void InvokeIfNotNull(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
