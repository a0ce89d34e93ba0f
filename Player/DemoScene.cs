// The developer test screen's scene ("demo_ui"), as the scene would hold it beyond its table root: the main camera,
// looking down on the plan's origin, through which the screen's reference lines are labelled.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void WireDemo()
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(2, 10, 1.5f);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        }
    }
}
