// Stand-in for MaterialUI's extension methods on Component (the MaterialUI plugin): GetAddComponent gives the
// component of type T on the component's object, adding one first if it has none.
using UnityEngine;

namespace MaterialUI
{
    public static class ComponentExtension
    {
        public static T GetAddComponent<T>(this Component component) where T : Component
        {
            return component.gameObject.GetAddComponent<T>();
        }
    }
}
