// Stand-in for MaterialUI's MonoBehaviourExtension (the MaterialUI plugin's extension methods on MonoBehaviour):
// GetAddComponent gives the component of type T on the behaviour's object, adding one first if it has none.
using UnityEngine;

namespace MaterialUI
{
    public static class MonoBehaviourExtension
    {
        public static T GetAddComponent<T>(this MonoBehaviour monoBehaviour) where T : Component
        {
            T component = monoBehaviour.GetComponent<T>();
            if (component == null)
            {
                component = monoBehaviour.gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
