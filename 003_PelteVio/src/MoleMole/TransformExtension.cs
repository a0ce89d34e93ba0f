/*
 * Extension methods on Transform. DestroyChildren destroys every child's GameObject.
 * AddChildFromPrefab instantiates a prefab under the given transform and renames the copy when a
 * name is passed.
 */
using UnityEngine;

namespace MoleMole
{
    public static class TransformExtension
    {
        public static void DestroyChildren(this Transform trans)
        {
            // Destroy is deferred to the end of the frame, so the children still count as present
            // until then.
            foreach (Transform child in trans)
                MonoBehaviour.Destroy(child.gameObject);
        }


        public static Transform AddChildFromPrefab(this Transform trans, Transform prefab, string name = null)
        {
            Transform instance = MonoBehaviour.Instantiate(prefab);
            // Passing false keeps the prefab's local position, rotation and scale instead of its
            // world placement.
            instance.SetParent(trans, false);
            if (name != null)
                instance.gameObject.name = name;
            return instance;
        }

    }

} // namespace MoleMole
