// Stand-in for MaterialUI's GameObjectExtension (the MaterialUI plugin's extension methods on GameObject):
// GetAddComponent gives the component of type T on the object, adding one first if it has none.
using UnityEngine;

namespace MaterialUI
{
    public static class GameObjectExtension
    {
        public static T GetAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
